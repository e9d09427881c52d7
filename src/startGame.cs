/*
 * Holds a singleton reference set by the first Awake and cleared when that instance is destroyed;
 * startGame reads FilmManager's course flag.
 */
using UnityEngine;


public class StartGame : MonoBehaviour
{
    public static StartGame _instance = null;
    void Awake()
    {
        if (_instance == null)
            _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            GameObject.Destroy(this.gameObject);
            _instance = null;
        }
    }

    public void startGame()
    {
        if(FilmManager._instance.m_IsCourse)
        {
        }
    }
}
