/*
 * Starts the scene at build index 1, replacing this one, once this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnSceneLoad : MonoBehaviour
{
    
    void Start()
    {
        SceneManager.LoadScene(1);
    }
}
