/*
 * Keeps a static reference to the first awakened loading overlay, which other code shows and
 * hides. While the overlay is active, Update turns m_loading about Z by lowering its angle 60
 * degrees per second, so the speed does not depend on frame rate.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    public GameObject m_gui;

    public static Loading _instance = null;

    public Transform m_loading;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            Destroy(gameObject);
            _instance = null;
        }

    }


    public void showGui()
    {
        m_gui.SetActive(true);
    }

    public void hideGui()
    {
        m_gui.SetActive(false);
    }


    public void Update()
    {
        if (m_gui.activeSelf == true)
        {
            Vector3 re = m_loading.transform.localEulerAngles;
            re.z = re.z - Time.deltaTime * 60;
            m_loading.transform.localEulerAngles = re;
        }

    }
}
