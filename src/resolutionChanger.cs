/*
 * Forces a fullscreen 1280x720 resolution at start unless a "resolution" preference key exists.
 */
using UnityEngine;
using UnityEngine.Audio;

public class resolutionChanger : MonoBehaviour
{
    void Start()
    {
        if (!PlayerPrefs.HasKey("resolution"))
        {
            Screen.SetResolution(1280, 720, true);
        }
    }
}
