/*
 * Counts frames per second and draws that count and a memory figure as large coloured labels
 * across the screen. Update counts frames and, about once a second, stores the count, reads the
 * optional static memory callback and recolours both styles, which Start must create first; OnGUI
 * only draws the stored values.
 */
using UnityEngine;
using System;

public class PerformanceCounter : MonoBehaviour
{
    private GUIStyle m_FpsStyle;
    private GUIStyle m_MemoryStyle;

    private int m_Fps;
    private int m_CurrentFps;
    private DateTime m_LastFpsTime;

    private int m_MemoryUsage;

    public delegate int GetMemoryUsage();
    /// <summary>
    /// Shared by all instances; while null, the memory value keeps its last reading, zero at first.
    /// </summary>
    public static GetMemoryUsage GetMemoryUsageFunc = null;
		
	void Start()
    {
        m_Fps = 0;
        m_CurrentFps = 0;
        m_LastFpsTime = DateTime.Now;

        m_FpsStyle  = new GUIStyle();
        m_FpsStyle.alignment = TextAnchor.MiddleRight;
        m_FpsStyle.fontSize = 48;

        m_MemoryStyle = new GUIStyle();
        m_MemoryStyle.alignment = TextAnchor.MiddleLeft;
        m_MemoryStyle.fontSize = 48;
    }

    void Update()
    {
        m_CurrentFps++;

        if (DateTime.Now - m_LastFpsTime >= TimeSpan.FromSeconds(1.0))
        {
            m_Fps = m_CurrentFps;
            m_CurrentFps = 0;
            m_LastFpsTime = DateTime.Now;

            if (m_Fps < 30)
            {
                m_FpsStyle.normal.textColor = Color.red;
            }
            else if (m_Fps > 60)
            {
                m_FpsStyle.normal.textColor = Color.green;
            }
            else
            {
                // Between 30 and 60 the colour blends linearly, so 45 fps gives 0.5, halfway from
                // red to green.
                m_FpsStyle.normal.textColor = Color.Lerp(Color.red, Color.green, (m_Fps - 30) / 30.0f);
            }

            if (GetMemoryUsageFunc != null)
            {
                m_MemoryUsage = GetMemoryUsageFunc();
            }

            if (m_MemoryUsage < 100)
            {
                m_MemoryStyle.normal.textColor = Color.green;
            }
            else if (m_MemoryUsage > 180)
            {
                m_MemoryStyle.normal.textColor = Color.red;
            }
            else
            {
                m_MemoryStyle.normal.textColor = Color.Lerp(Color.green, Color.red, (m_MemoryUsage - 100) / 80.0f);
            }
        }
    }

    void OnGUI()
    {
        // Both labels span the screen; alignment puts FPS at the right edge and memory at the
        // left, vertically centred.
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), m_Fps.ToString(), m_FpsStyle);
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), m_MemoryUsage.ToString() + " MB", m_MemoryStyle);
    }
}
