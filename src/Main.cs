/*
 * Main holds the scene's car, camera and tutorial references. Instance finds the component with
 * FindObjectOfType and caches it.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    private static Main _instance;

    public static Main Instance
    {
        get
        {
            // A destroyed Main compares equal to null, so a new lookup replaces it.
            if (_instance == null)
            {
                _instance = FindObjectOfType<Main>();
            }

            return _instance;
        }
    }

    public RCCCarControllerV2 carController;
    public RCCCarCamera carCamera;
    public int cam_place_id;
    public bool hasAwaken;
    public GameObject tutorial;

    private void Awake()
    {
        hasAwaken = true;
    }

    public void ShowTutorial()
    {
        tutorial.SetActive(true);
    }
}
