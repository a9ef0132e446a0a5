// Stand-in for PlayMaker (HutongGames.PlayMaker), the visual state machine that runs the actions.
// Not PlayMaker: only the action base, the Fsm* variables and the attributes the actions use.
using System;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// Gives the actions only what they compile against: this enum has only Audio, where PlayMaker
    /// has many categories, and the attribute constructors throw their arguments away.
    /// </summary>
    public enum ActionCategory
    {
        Audio
    }

    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string aCategory)
        {
        }

        public ActionCategoryAttribute(ActionCategory aCategory)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string aText)
        {
        }
    }

    public class RequiredFieldAttribute : Attribute
    {
    }

    public class HasFloatSliderAttribute : Attribute
    {
        public HasFloatSliderAttribute(float aMin, float aMax)
        {
        }
    }

    public abstract class FsmStateAction
    {
        public bool Finished;

        /// <summary>As Unity's serializer does, no Fsm* field of an action is null.</summary>
        protected FsmStateAction()
        {
            foreach (FieldInfo lField in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (typeof(NamedVariable).IsAssignableFrom(lField.FieldType) && lField.GetValue(this) == null)
                    lField.SetValue(this, Activator.CreateInstance(lField.FieldType));
        }

        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnExit()
        {
        }

        public void Finish()
        {
            Finished = true;
        }
    }

    public abstract class NamedVariable
    {
    }

    public class FsmBool : NamedVariable
    {
        public bool Value;

        public static implicit operator FsmBool(bool aValue)
        {
            return new FsmBool { Value = aValue };
        }
    }

    public class FsmString : NamedVariable
    {
        public string Value = "";

        public static implicit operator FsmString(string aValue)
        {
            return new FsmString { Value = aValue };
        }
    }

    public class FsmFloat : NamedVariable
    {
        public float Value;

        public static implicit operator FsmFloat(float aValue)
        {
            return new FsmFloat { Value = aValue };
        }
    }

    public class FsmVector3 : NamedVariable
    {
        public Vector3 Value;

        public static implicit operator FsmVector3(Vector3 aValue)
        {
            return new FsmVector3 { Value = aValue };
        }
    }

    public class FsmGameObject : NamedVariable
    {
        public GameObject Value;

        public static implicit operator FsmGameObject(GameObject aValue)
        {
            return new FsmGameObject { Value = aValue };
        }
    }
}
