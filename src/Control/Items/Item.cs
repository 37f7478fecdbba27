/*
 * Collectible that rises 0.4 units over two seconds through a DOTween move and plays its spawn
 * sound at start. On first contact with a Player-tagged collider it awards PointsToAdd through the
 * GameManager, spawns a score text 0.8 units above itself and destroys itself.
 */
using UnityEngine;
using DG.Tweening;
public class Item : MonoBehaviour {

	Tweener myAnim;
	public string CheckItem;
	public AudioClip Sounds;

	public GameObject textPoint;
	bool checkDie;
	public int PointsToAdd = 1000;

    void Start()
    {
        if (myAnim == null || !myAnim.IsPlaying())
        {
            myAnim = transform.DOMoveY(transform.position.y + 0.4f, 2);
       }
       
        if(Sounds != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(Sounds, transform.position);
        }
    }
    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            
            // checkDie makes the award happen once, even if several trigger events arrive before
            // Destroy takes effect at frame end.
            if (!checkDie)
            {
                checkDie = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);

                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);

                Vector3 temppos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                Instantiate(textPoint, temppos, Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }
}
