/*
 * Coin pickup. On the first player contact it adds one coin and PointsToAdd points through
 * GameManager, plays the sound, spawns a floating points text above itself and destroys itself
 * half a second later. The check flag keeps another contact during that half second from counting
 * again. While off screen, the script, animator and sprite are switched off.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinIdle : MonoBehaviour {

    tk2dSpriteAnimator animator;

    public AudioClip CoinSound;
    public GameObject textPoint;

    public int PointsToAdd = 200;
    bool check = false;

    void Start()
    {
        animator = GetComponent<tk2dSpriteAnimator>();
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        // if this object collides with the player
        if (collider.tag == "Player" && !check)
        {
            if (animator != null)
            {
                animator.Play("CoinInvisible");
            }
            PersistentSingleton<GameManager>.Instance.AddCoin(1);
            PersistentSingleton<GameManager>.Instance.Player.CalculatorCoin(1);
            PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
            //play sound
            if (CoinSound != null)
            {
                PersistentSingleton<SoundsManager>.Instance.PlaySound(CoinSound, transform.position);
            }
            //instantiate show point
            if (!check)
            {
                check = true;
                // SetText is called on the textPoint reference before it is instantiated.
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                // The text appears 0.8 units above the coin.
                Vector3 ve = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                Instantiate(textPoint, ve, Quaternion.identity);
            }
            //destroy
            Destroy(gameObject,.5f);
        }
    }

	void OnBecameVisible()
	{
		enabled = true;
		GetComponent<tk2dSpriteAnimator> ().enabled = true;
		GetComponent<tk2dSprite> ().enabled = true;
	}
	void OnBecameInvisible()
	{
		enabled = false;
		GetComponent<tk2dSpriteAnimator> ().enabled = false;
		GetComponent<tk2dSprite> ().enabled = false;
	}
}
