/*
 * Counts Seconds down each frame and destroys the object when it reaches zero. With FadeOut on,
 * sprite alpha is D2D_Helper.Divide of remaining Seconds by FadeSeconds, clamped to 0..1.
 */
using UnityEngine;

public class D2D_DestroyAfterTime : MonoBehaviour
{
	public float Seconds = 10.0f;
	public bool FadeOut;
	public float FadeSeconds = 1.0f;
	
	private SpriteRenderer spriteRenderer;
	
	protected virtual void Update()
	{
		Seconds -= Time.deltaTime;
		
		if (Seconds <= 0.0f)
		{
			Destroy(gameObject);
		}
		else if (FadeOut == true)
		{
			if (spriteRenderer == null) spriteRenderer = GetComponent<SpriteRenderer>();

			var color = spriteRenderer.color;
			
			color.a = Mathf.Clamp01(D2D_Helper.Divide(Seconds, FadeSeconds));
			
			spriteRenderer.color = color;
		}
	}
}
