using UnityEngine;

// The level table: each level and the scene scripts that its scene holds.
public static class Levels
{
	public static void Register()
	{
		Host.Register("Hilo", typeof(sceneHilo));
		Host.Register("Forgot", typeof(sceneForgot));
		Host.Register("Help", typeof(sceneHelp));
		Host.Register("Error", typeof(sceneError));
		Host.Register("Avatar", typeof(sceneAvatar));
		Host.Register("Home", typeof(sceneHome));
		Host.Register("Poker", typeof(scenePoker), typeof(pokerSocket));
		// No script of the project belongs to these scenes.
		Host.Register("Login");
		Host.Register("Welcome");
		Host.Register("Profile");
	}
}
