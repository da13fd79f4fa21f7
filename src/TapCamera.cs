using UnityEngine;

/// <summary>
/// Moves the camera toward targetPosition; while it moves the touch state is Zoom.
/// </summary>
public class TapCamera : MonoBehaviour
{
    public Vector3 startPosition;
    public Vector3 targetPosition;
    /// <summary>
    /// Units a second.
    /// </summary>
    public float velocidad = 20f;

    void Start()
    {
        startPosition = transform.position;
        targetPosition = startPosition;
    }

    void Update()
    {
        float distancia = Vector3.Distance(transform.position, targetPosition);
        if (distancia == 0)
        {
            AppScript.touchstate = TouchState.Idle;
            return;
        }
        AppScript.touchstate = TouchState.Zoom;
        float paso = velocidad * Time.deltaTime;
        transform.position = distancia <= paso ? targetPosition : Vector3.Lerp(transform.position, targetPosition, paso / distancia);
    }
}
