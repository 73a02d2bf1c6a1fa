/*
 * Shows frames per second computed from a single frame's unscaled delta, refreshed every
 * _hudRefreshRate seconds. While keys 7, 8 or 9 are held, it switches to quality level 0, 1 or 2.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class fpsCounter : MonoBehaviour
{
    TextMeshProUGUI FPScounter_;
    public float _hudRefreshRate = 1f;
    float _timer;

    void Start()
    {
        FPScounter_ = GetComponent<TextMeshProUGUI>();
    }
    void Update()
    {
        if (Time.unscaledTime > _timer)
        {
            // The cast truncates, so a 0.016 s frame gives 62. Unscaled time keeps the counter
            // updating when Time.timeScale is 0.
            int fps = (int)(1f / Time.unscaledDeltaTime);
            FPScounter_.text = "FPS: " + fps;
            _timer = Time.unscaledTime + _hudRefreshRate;
        }

        if (Input.GetKey(KeyCode.Alpha7))
        {
            QualitySettings.SetQualityLevel(0);
        }
        if (Input.GetKey(KeyCode.Alpha8))
        {
            QualitySettings.SetQualityLevel(1);
        }
        if (Input.GetKey(KeyCode.Alpha9))
        {
            QualitySettings.SetQualityLevel(2);
        }
    }
}
