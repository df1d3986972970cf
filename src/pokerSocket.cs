using System.Collections;
using UnityEngine;

// Serves scenePoker's socket messages through the game server's API and hands each table reply
// to scenePoker.SocketUpdate on the main thread; each SocketUpdate starts the next sync.
[System.Serializable]
public class pokerSocket : MonoBehaviour
{
	public virtual void getPoker()
	{
		base.StartCoroutine_Auto(this.fetchTable(0f));
	}

	public virtual void getSync()
	{
		base.StartCoroutine_Auto(this.fetchTable(PlayerPrefs.GetFloat("socketSpeed")));
	}

	public virtual void getPlayerMove(string args)
	{
		base.StartCoroutine_Auto(new Poker().api("player_move.php?" + args));
	}

	public virtual void getJoinGame(string args)
	{
		base.StartCoroutine_Auto(new Poker().api("join.php?" + args));
	}

	public virtual IEnumerator fetchTable(float wait)
	{
		yield return new WaitForSeconds(wait);
		Poker poker = new Poker();
		yield return base.StartCoroutine_Auto(poker.api("get_poker.php?f=1"));
		// A failed request hands nothing on, so the table sees no sync.
		if (poker.data is string) {
			((scenePoker)base.GetComponent(typeof(scenePoker))).SocketUpdate((string)poker.data);
		}
	}
}
