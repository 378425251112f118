// Stand-in for Unity's UI components (not Unity's code): Text, Toggle with onValueChanged, Button,
// Image, Scrollbar and ScrollRect. Nothing is drawn: each change prints one line.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Label
    {
    }

    public class Toggle : Behaviour
    {
        private bool on;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                Engine.Print("toggle " + path + ": " + (value ? "on" : "off"));
                onValueChanged.Invoke(value);
            }
        }

        public class ToggleEvent
        {
            private readonly List<Action<bool>> listeners = new List<Action<bool>>();

            public void AddListener(Action<bool> call) => listeners.Add(call);

            internal void Invoke(bool value) => listeners.ForEach(l => l(value));
        }
    }

    public class Button : Behaviour
    {
        private bool canClick = true;

        public bool interactable
        {
            get { return canClick; }
            set { Engine.Change(ref canClick, value, "button " + path + " interactable " + (value ? "on" : "off")); }
        }
    }

    public class Image : Behaviour
    {
        private Sprite current;

        public Sprite sprite
        {
            get { return current; }
            set { Engine.Change(ref current, value, "image " + path + ": " + value?.name); }
        }
    }

    public class Scrollbar : Behaviour
    {
        private float position;

        public float value
        {
            get { return position; }
            // Values outside 0 to 1 are kept as given, unlike Unity, which clamps a scrollbar's
            // value into that range.
            set { Engine.Change(ref position, value, "scrollbar " + path + ": " + value); }
        }
    }

    public class ScrollRect : Behaviour
    {
        private Vector2 speed;

        public Vector2 velocity
        {
            get { return speed; }
            set
            {
                speed = value;
                Engine.Print("scroll " + path + " flung " + value);
            }
        }
    }
}
