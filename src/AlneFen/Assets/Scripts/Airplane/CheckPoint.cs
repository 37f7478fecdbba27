using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class CheckPoint : MonoBehaviour
{
    protected List<IPlayerRespawnListener> _listeners;
    // Use this for initialization
    void Start () {
    }

    /// <summary>
    /// The list is created in Awake so it exists before any Start method runs.
    /// </summary>
    protected virtual void Awake()
    {
        // keep a list of all respawn listeners that will want to know about the new spawn
        _listeners = new List<IPlayerRespawnListener>();
    }

    public virtual void PlayerHitCheckPoint()
    {
        
    }
    protected virtual IEnumerator PlayerHitCheckPointCo(int bonus)
    {
        yield break;
    }

    public virtual void PlayerLeftCheckPoint()
    {
       
    }

    /// <summary>
    /// This method looks for a character and moves it to the checkpoint if found
    /// </summary>
    public virtual void SpawnPlayer(MainCharacter player)
    {
        // If there are no more lives, we do nothing
        if (GameManager.Instance.Lifes < 0)
        {
            // Zero lives still respawns. Only a negative count stops the respawn.
            return;
        }

        if (player == null)
        {
            return;
        }
        
        // The player is moved first. Then both status fields are restored from the saved
        // StatusPlayer value, so previous and current status start out equal.
        player.RespawnAt(this.transform);

        player.previousStatus = PlayerPrefs.GetInt("StatusPlayer");
        player.status = PlayerPrefs.GetInt("StatusPlayer");
        foreach (IPlayerRespawnListener listener in _listeners)
        {
            listener.OnPlayerRespawnInThisCheckpoint(this, player);
        }
        // This is cleared last, after every listener has been told of the respawn.
        player.BehaviorState.IsDead = false;
    }

   

    /// <summary>
    /// Adds the object to the list of respawn listener.
    /// </summary>
    /// <param name="listener">Listener.</param>
    public virtual void AssignObjectToCheckPoint(IPlayerRespawnListener listener)
    {
        _listeners.Add(listener);
    }
}
