/*
 * Creates its own AudioSource in Awake and, from Start, loops the assigned music if a clip is set.
 */
using UnityEngine;

public class BackgroundMusik : MonoBehaviour
{
    [Header("Musik")]
    [SerializeField]
    private AudioClip music;

    [Range(0f, 1f)]
    [SerializeField]
    private float volume = 1f;

    [Header("Lautstärke Verstärkung")]
    [SerializeField]
    private float volumeMultiplier = 2f;

    private AudioSource audioSource;

    private void Awake()
    {
        // AudioSource automatisch erzeugen
        audioSource = gameObject.AddComponent<AudioSource>();

        audioSource.clip = music;
        audioSource.loop = true;
        audioSource.playOnAwake = false;

        // The slider volume is multiplied by volumeMultiplier: 0.4 × 2 gives 0.8.
        audioSource.volume = volume * volumeMultiplier;
    }

    private void Start()
    {
        if (music != null)
        {
            audioSource.Play();
        }
    }
}
