/*
 * Sprite button driven by Unity's collider mouse callbacks. It swaps between the normal and hover
 * sprites, sets or clears the pointer cursor, and raises the hover and click actions. Subclasses
 * override MouseClickAction for their click behaviour.
 */
using UnityEngine;
using UnityEngine.Events;
public class SpriteButton : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    [Header("Sprites")]
    public Sprite normal;
    public Sprite hover;
    public UnityAction OnMouseDownAction;
    public UnityAction OnMouseOverAction;
    private void Reset()
    {
        // Reset runs in the editor when the component is added or reset, so the renderer field is
        // filled in automatically.
        this.spriteRenderer = this.GetComponent<SpriteRenderer>();
    }

    protected virtual void OnEnable()
    {
        this.spriteRenderer.sprite = this.normal;
    }

    protected virtual void OnMouseOver()
    {
        CursorHandler.Point();
        this.spriteRenderer.sprite = this.hover;
        // OnMouseOver fires every frame while the pointer is over the collider, so this action
        // repeats each frame.
        EventExt.Raise(this.OnMouseOverAction);
    }

    protected virtual void OnMouseExit()
    {
        CursorHandler.UnPoint();
        this.spriteRenderer.sprite = this.normal;
    }

    protected virtual void OnMouseDown()
    {
        // Listeners run before the overridable click handler.
        EventExt.Raise(this.OnMouseDownAction);
        this.MouseClickAction();
    }

    public virtual void MouseClickAction()
    {
        UnityEngine.Debug.Log("Clicked");
    }
}
