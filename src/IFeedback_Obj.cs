/*
 * Closes the generic container over IFeedback so it can be declared as a serialized field.
 */
using System;

[Serializable]
public class IFeedback_Obj : IUnified.IUnifiedContainer<IFeedback>
{
}
