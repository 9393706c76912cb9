/*
 * Holds clips that other scripts play by index through an AudioSource.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    public AudioClip[] sounds;
}
