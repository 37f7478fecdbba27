/*
 * Spawns each prefab in Enemy once, in array order and at most one per frame, once the player is
 * within startInstantiate horizontally. check chooses whether the spawn point is raised by
 * distancePosition or shifted sideways by it.
 */
using UnityEngine;

public class PipeSnake : MonoBehaviour
{
    public GameObject[] Enemy;
    public Transform MainCharactor;
    /// <summary>
    /// Index of the next prefab to spawn. Once it passes the last index, nothing more is spawned.
    /// </summary>
    private int x;
    public float distancePosition;
    public float startInstantiate;
    public bool check;

    // Use this for initialization
    private void Start()
    {
        x = 0;
        GameObject findGO = GameObject.FindGameObjectWithTag("Player");
        MainCharactor = findGO.transform;
    }

    private void Update()
    {
         if (check)
         {
       // With three prefabs and the player in range, they appear on three consecutive frames.
       if (Mathf.Abs(transform.position.x - MainCharactor.transform.position.x) <= startInstantiate && x <= Enemy.Length - 1)
        {
            Instantiate(Enemy[x], new Vector3(transform.position.x, transform.position.y + distancePosition, transform.position.z), Quaternion.identity);
            x++;
                 }
              }
         else
         {
           if (Mathf.Abs(transform.position.x - MainCharactor.transform.position.x) <= startInstantiate && x <= Enemy.Length - 1)
        {
            Instantiate(Enemy[x],new Vector3(transform.position.x  + distancePosition,transform.position.y, transform.position.z), Quaternion.identity);
            x++;
           }
        }
    }
}
