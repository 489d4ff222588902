/*
 * On start, adds a half-volume audio source holding BuySound to the main camera.
 */
using UnityEngine;

public class CustomizeMenu : MonoBehaviour
{
	public AudioClip BuySound;
	public AudioSource BuySoundSource;

	void Start()
	{
		BuySoundSource = Camera.main.gameObject.AddComponent<AudioSource>();
		BuySoundSource.clip = BuySound;
		BuySoundSource.volume = 0.5f;
	}
}
