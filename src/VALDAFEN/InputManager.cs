/*
 * Maps named actions to keys through a KeyData asset and dispatches input callbacks every frame.
 * Callers register callbacks under an owner object. Each owner gets one InputListener, whose
 * KeyStructure entries pair a key and state, or an axis name, with a callback. Update polls every
 * entry each frame, and owners drop their entries with the UnRegister methods, as the game phases
 * do when they finish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VALDAFEN
{
    /// <summary>
    /// One name-to-key pair; keyName is the string that GetKeyCode and SetKeyCode search for.
    /// </summary>
    [Serializable]
    public class Data
    {
        public string keyName;
        public KeyCode keyCode;
    }

    [CreateAssetMenu(fileName = "KeyData", menuName = "GG2021/KeyData", order = 1)]
    public class KeyData : ScriptableObject
    {
        /// <summary>
        /// A serialized list edited in the asset; the action name constants below must match its
        /// keyName entries.
        /// </summary>
        [SerializeField]
        List<Data> keyDatas = new List<Data>();
        public List<Data> KeyDatas => keyDatas;
    }

    public class InputManager : UnitySingleton<InputManager>
    {
        /// <summary>
        /// One registration: either a key callback with its predicate or an axis callback.
        /// TryToInvoke checks the key callback first.
        /// </summary>
        readonly struct KeyStructure
        {
            public readonly KeyCode keyCode;
            public readonly InputState inputState;
            public readonly string axisName;
            public readonly KeyCallback keyCallback;
            public readonly AxisCallback axisCallback;
            public readonly GetKeyCallback keyInputCallback;

            public KeyStructure(KeyCode keyCode, InputState inputState, string axisName, KeyCallback keyCallback, AxisCallback axisCallback)
            {
                this.keyCode = keyCode;
                this.inputState = inputState;
                this.axisName = axisName;
                this.axisCallback = axisCallback;
                this.keyCallback = keyCallback;
                // The predicate is picked once from the state, so TryToInvoke only has to call it
                // with the stored key.
                keyInputCallback = GetKeyInputCallback(inputState);
            }
            /// <summary>
            /// Returns whether the key condition held. An axis entry calls back every frame with
            /// the raw axis value, zero included, and reports true.
            /// </summary>
            public bool TryToInvoke()
            {
                if (keyCallback != null)
                {
                    var success = keyInputCallback(keyCode);
                    if (success)
                    {
                        keyCallback();
                    }
                    return success;
                }
                else if (axisCallback != null)
                {
                    var value = Input.GetAxisRaw(axisName);
                    axisCallback(value);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Pressed maps to the first frame the key is down, Released to the frame it goes up,
            /// and Holded to every frame it is down. Pressed_Released maps to either edge, so its
            /// callback runs twice per tap. None and Axis get no predicate.
            /// </summary>
            static GetKeyCallback GetKeyInputCallback(InputState inputState)
            {
                switch (inputState)
                {
                    case InputState.None:
                        return null;
                    case InputState.Pressed:
                        return Input.GetKeyDown;
                    case InputState.Released:
                        return Input.GetKeyUp;
                    case InputState.Pressed_Released:
                        return keyCode => GetKeyInputCallback(InputState.Pressed)(keyCode) || GetKeyInputCallback(InputState.Released)(keyCode);
                    case InputState.Holded:
                        return Input.GetKey;
                    case InputState.Axis:
                    default:
                        return null;

                }
            }
        }
        /// <summary>
        /// A struct, but keyDatas is a shared list, so a copy returned by GetListener still adds to
        /// and removes from the stored listener's entries.
        /// </summary>
        struct InputListener
        {
            public List<KeyStructure> keyDatas;
            public readonly object obj;

            public InputListener(object obj)
            {
                this.obj = obj;
                this.keyDatas = new List<KeyStructure>();
            }
        }

        /// <summary>
        /// One listener per owner, found by reference equality on the owner object.
        /// </summary>
        readonly List<InputListener> inputListeners = new List<InputListener>();

        [SerializeField]
        KeyData keyData;

        public const string GRAB = "Grab";
        public const string MOVE_LEFT = "Move Left";
        public const string MOVE_RIGHT = "Move Right";
        public const string MOVE_FORWARD = "Move Forward";
        public const string MOVE_BACKWARD = "Move Backward";
        public const string INTERACT = "Interact";


        public delegate void KeyCallback();
        public delegate void AxisCallback(float axisValue);
        public delegate bool GetKeyCallback(KeyCode keyCode);
        
        /// <summary>
        /// Changes the asset entry only; KeyStructure entries registered earlier keep the key code
        /// they were built with. An unknown name gives index -1, which makes the list indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetKeyCode(string keyName, KeyCode key)
        {
            var index = GetKeyNames().FindIndex(x => x == keyName);
            keyData.KeyDatas[index].keyCode = key;
        }
        /// <summary>
        /// Same lookup as SetKeyCode, with the same exception for unknown names.
        /// </summary>
        public KeyCode GetKeyCode(string keyName)
        {
            var index = GetKeyNames().FindIndex(x => x == keyName);
            return keyData.KeyDatas[index].keyCode;
        }
        public List<string> GetKeyNames()
        {
            var keyNames = new List<string>();
            foreach (var d in keyData.KeyDatas)
            {
                keyNames.Add(d.keyName);
            }
            return keyNames;
        }

        /// <summary>
        /// Creates the owner's listener on first use. Repeated registrations of the same key and
        /// state are not merged, so each one calls back.
        /// </summary>
        public void Register(object obj, KeyCode keyCode, InputState inputState, KeyCallback keyCallback)
        {
            var inputListener = GetListener(obj);
            if (!inputListener.HasValue)
            {
                inputListener = new InputListener(obj);
                inputListeners.Add(inputListener.Value);
            }
            inputListener.Value.keyDatas.Add(new KeyStructure(keyCode, inputState, null,  keyCallback, null));

        }
        /// <summary>
        /// Axis entries are stored with KeyCode.None and InputState.Axis, so key-based removal
        /// reaches them only through KeyCode.None.
        /// </summary>
        public void Register(object obj, string axis, AxisCallback axisCallback)
        {
            var inputListener = GetListener(obj);
            if (!inputListener.HasValue)
            {
                inputListener = new InputListener(obj);
                inputListeners.Add(inputListener.Value);
            }
            inputListener.Value.keyDatas.Add(new KeyStructure(KeyCode.None, InputState.Axis, axis, null, axisCallback));
        }
        /// <summary>
        /// Removes the owner and all of its entries at once.
        /// </summary>
        public void UnRegisterAll(object obj)
        {
            var inputListener = GetListener(obj);
            if (inputListener.HasValue)
            {
                inputListeners.RemoveAll(x => x.obj == obj);
            }
        }
        /// <summary>
        /// Removes every state registered for the key and leaves the owner's listener in place,
        /// even when it ends up empty.
        /// </summary>
        public void UnRegisterAllKey(object obj, KeyCode keyCode)
        {
            var inputListener = GetListener(obj);
            if (inputListener.HasValue)
            {
                inputListener.Value.keyDatas.RemoveAll(x => x.keyCode == keyCode);
            }
        }

        /// <summary>
        /// Removes only the entries matching both key and state.
        /// </summary>
        public void UnRegister(object obj, KeyCode keyCode, InputState inputState)
        {
            var inputListener = GetListener(obj);
            if (inputListener.HasValue)
            {
                inputListener.Value.keyDatas.RemoveAll(x => x.keyCode == keyCode && x.inputState == inputState);
            }
        }

        void Update()
        {
            // Walking owners from last to first means a callback that unregisters its own owner
            // only shifts listeners that were already visited.
            for (int i = inputListeners.Count - 1; i >= 0; i--)
            {
                var keyDatas = inputListeners[i].keyDatas;
                for (int j = 0; j < keyDatas.Count; j++)
                {
                    keyDatas[j].TryToInvoke();
                }
            }
        }

        /// <summary>
        /// Returns a copy of the stored listener, or null when the owner has none.
        /// </summary>
        InputListener? GetListener(object obj)
        {
            var index = inputListeners.FindIndex(x => x.obj == obj);
            if (index >= 0 && index < inputListeners.Count)
            {
                return inputListeners[index];
            }
            return null;
        }
    }
}
