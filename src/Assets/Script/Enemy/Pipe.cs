/*
 * Spawns copies of a prefab at a fixed offset from this object on a repeating timer, but only
 * while this object is on screen. Start finds the player and schedules InstantiateEnemy. The
 * visibility callbacks toggle check, which gates every spawn. checkItem then picks either the
 * Enemy prefab, which Check switches fully on, or the Item prefab.
 */
using UnityEngine;

public class Pipe : MonoBehaviour
{
    public GameObject Enemy, Item;
    private GameObject enemy, item;
    public Transform MainCharactor;
    public float timeDelay;
    public bool check;
    public float distanceX, distanceY;
    public float timeRepeatRate;
    public bool checkItem;
    private Vector3 Position;

    private void Start()
    {
        GameObject findGO = GameObject.FindGameObjectWithTag("Player");
        MainCharactor = findGO.transform;
        InvokeRepeating("InstantiateEnemy", timeDelay, timeRepeatRate);
        Position = new Vector3(transform.position.x + distanceX, transform.position.y + distanceY, transform.position.z);
    }

    private void InstantiateEnemy()
    {
        if (check && !checkItem)
        {
            // This sets the flag on the prefab asset itself before cloning, so every new copy
            // starts with it set.
            Enemy.GetComponent<EnableE00>().checkenable = true;
            enemy = Instantiate(Enemy, Position, Quaternion.identity) as GameObject;
            Check(enemy, true);
        }
        if (check && checkItem)
        {
            item = Instantiate(Item, Position, Quaternion.identity) as GameObject;
        }
    }

            public void OnBecameVisible()
                {
                    check = true;
                 }

         public void OnBecameInvisible()
                 {
                     check = false;
                 }

    /// <summary>
    /// Turns every child and every Behaviour on the spawned object on or off.
    /// </summary>
    private void Check(GameObject enemy, bool x)
    {
        for (int i = 0; i < enemy.transform.childCount; i++)
        {
            enemy.transform.GetChild(i).gameObject.SetActive(x);
        }
        Behaviour[] components = enemy.GetComponents<Behaviour>();
        foreach (Behaviour c in components)
        {
            c.enabled = x;
        }
        // This runs after the loop, so EnableE00 always ends up disabled, even when x is true.
        enemy.GetComponent<EnableE00>().enabled = false;
    }
}
