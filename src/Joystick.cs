/*
 * Touch joystick: a press starts a drag; a drag measures the pointer from the background's centre
 * in units of its radius, keeps that input (at most length 1, on the axes axisOptions allows) and
 * moves the handle with it; a release zeroes it. Horizontal gives it to PlayerMovement.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float Horizontal { get { return input.x; } }

    public AxisOptions axisOptions = AxisOptions.Both;
    public RectTransform background;
    public RectTransform handle;

    private Vector2 input = Vector2.zero;

    protected virtual void Start()
    {
        handle.anchoredPosition = Vector2.zero;
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 radius = background.sizeDelta / 2;
        input = (ScreenPointToAnchoredPosition(eventData.position) - background.anchoredPosition) / radius;
        HandleInput(input.magnitude, input.normalized, radius, null);
        handle.anchoredPosition = input * radius;
    }

    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (magnitude > 1)
        {
            input = normalised;
        }
        if (axisOptions == AxisOptions.Horizontal)
        {
            input.y = 0;
        }
        else if (axisOptions == AxisOptions.Vertical)
        {
            input.x = 0;
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// The joystick's own rect is laid in screen pixels; its anchoredPosition is its origin.
    /// </summary>
    protected Vector2 ScreenPointToAnchoredPosition(Vector2 screenPosition)
    {
        return screenPosition - ((RectTransform)transform).anchoredPosition;
    }
}
