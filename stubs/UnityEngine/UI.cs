// A stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events), not Unity: controls keep
// their values and raise their events; whether the user may reach a control is the host's check.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 theArg);

    public class UnityEvent
    {
        private UnityAction itsCalls;

        public void AddListener(UnityAction theCall)
        {
            itsCalls += theCall;
        }

        public void Invoke()
        {
            itsCalls?.Invoke();
        }
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> itsCalls;

        public void AddListener(UnityAction<T0> theCall)
        {
            itsCalls += theCall;
        }

        public void Invoke(T0 theArg)
        {
            itsCalls?.Invoke(theArg);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public SpriteState spriteState;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        private float itsValue;

        // Raises onValueChanged when the value changes
        public float value
        {
            get => itsValue;
            set => Set(value, true);
        }

        public void SetValueWithoutNotify(float theValue)
        {
            Set(theValue, false);
        }

        private void Set(float theValue, bool isNotify)
        {
            float theClamped = System.Math.Clamp(wholeNumbers ? System.MathF.Round(theValue) : theValue, minValue, maxValue);
            if (theClamped != itsValue)
            {
                itsValue = theClamped;
                if (isNotify)
                {
                    onValueChanged.Invoke(theClamped);
                }
            }
        }
    }

    public class Toggle : Selectable
    {
        public Graphic graphic;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool isOnValue;

        // Raises onValueChanged when the value changes
        public bool isOn
        {
            get => isOnValue;
            set
            {
                // This Toggle has no ToggleGroup, so turning one on never turns other toggles off,
                // as Unity's grouped toggles do.
                if (value != isOnValue)
                {
                    isOnValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void SetIsOnWithoutNotify(bool theValue)
        {
            isOnValue = theValue;
        }
    }
}
