/*
 * Declares small capability contracts for hiding, damage, feedback, input, launching, pausing,
 * teleporting and time scaling; they hold no state and fix no call order.
 */
using UnityEngine.Events;
using UnityEngine;

public interface IAccelerator
{
    void ApplyAcceleration(float ratio);
}

public interface IDamageable
{    
    bool TakeDamage();
}

public interface IFeedback
{
    void Feedback();
}

public interface IHasMainAction
{
    void MainAction();
}

public interface IHasMinMax
{
    MinMax Range { get; set; }
    void SetRange(float min, float max);
}

public interface IHideable
{
    bool Hidden { get; }
    void Hide();
    void Show();
}

public interface IHideableInstant
{
    void HideInstant();
    void ShowInstant();
    /// <summary>
    /// Same Hidden signature as IHideable, so a type implementing both shares one property unless
    /// it implements them explicitly.
    /// </summary>
    bool Hidden { get; }
}

public interface IInputProcessor
{
    void ProcessInputs();
}

public interface ILaunchable
{
    void Launch();
}

public interface IPauseBlocker
{
    bool PauseBlocked { get; set; }
}

/// <summary>
/// Implementers must supply both this overload and the parameterless Feedback inherited from
/// IFeedback.
/// </summary>
public interface IRangedFeedback : IFeedback
{
    void Feedback(float ratio);
}

public interface ISlotPressAction
{
    void OnSlotPress(ToasterSlotButton slotButton);
}

public interface ISlotReleaseAction
{
    void OnSlotRelease(ToasterSlotButton slotButton, float pressForce);
}

public interface ITeleportable
{
    void AddTeleportCallback(UnityAction newCallback);
    void RemoveTeleportCallback(UnityAction newCallback);

    void RaiseTeleportCallback();
    void Teleport(Vector3 position, Quaternion rotation);
}

public interface ITimeScaleEffector
{
    float TimeScale { get; set; }
}
