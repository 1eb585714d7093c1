/*
 * Closes the generic container over IRangedFeedback so it can be declared as a serialized field.
 */
using System;

[Serializable]
public class IRangedFeedback_Obj : IUnified.IUnifiedContainer<IRangedFeedback>
{
}
