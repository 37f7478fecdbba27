/*
 * Drives a health bar by sliding the HealthSprite image left as Health falls, easing toward the
 * target each frame. It also tints the image from green through yellow to red. SetHealth, reached
 * through UIManager.SetHealth, subtracts damage from Health.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIHeart : MonoBehaviour {

	public int MaxHealth;
	private float Health;
	private float dame;
	private float startPos;
	private float MaxValue, MinValue;
	public float speed = 2;

	public Image HealthSprite;

	// Use this for initialization
	void Start () {
		// Start records the sprite's full-health x position; Update measures every later offset
		// from it.
		Health = MaxHealth;
		startPos = HealthSprite.rectTransform.localPosition.x;
		MaxValue = HealthSprite.rectTransform.localPosition.x;
		MinValue = HealthSprite.rectTransform.localPosition.x - HealthSprite.rectTransform.rect.width;
	}
		
	// Update is called once per frame
	protected virtual void Update () {
		// The target x is shifted left by the lost fraction of the sprite's width. With MaxHealth
		// 100, Health 75 and a width of 200, the target is startPos - 50. The Lerp then covers
		// speed*deltaTime of the remaining gap each frame.
		Vector3 desiredPosition = new Vector3 (startPos - (MaxHealth - Health) / MaxHealth * HealthSprite.rectTransform.rect.width, HealthSprite.rectTransform.localPosition.y, HealthSprite.rectTransform.localPosition.z);
		HealthSprite.rectTransform.localPosition = Vector3.Lerp (HealthSprite.rectTransform.localPosition, desiredPosition, speed * Time.deltaTime);
			
		// With MaxHealth 100: Health 100 gives red 0, which is pure green; 75 gives red about 128;
		// 50 gives yellow. In the lower branch, 25 gives green about 128 and 0 gives pure red.
		// Health must stay between 0 and MaxHealth, since values outside that range push the byte
		// argument beyond 0–255, and Convert.ToByte then throws.
		if (Health >= MaxHealth / 2f) {

			HealthSprite.GetComponent<Image>().color = new Color32 (Convert.ToByte(Math.Abs ((Health - MaxHealth ) * 255 * 2 / MaxHealth)), 255, 0, 255);
		} else if (Health < MaxHealth / 2f) {
			HealthSprite.GetComponent<Image>().color = new Color32 (255 , Convert.ToByte(255 - Mathf.Abs(Health - MaxHealth / 2) * 255 *2 / MaxHealth), 0, 255);
		}

	}

	public void SetHealth(float i){
		Health = Health - i;
	}
}
