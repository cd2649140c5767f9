// A plain stand-in for the Unity engine's UI, which these machines lack: a Text's new text is printed.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		string text_ = string.Empty;

		public string text
		{
			get => text_;
			set => Engine.ShowChange(this, ref text_, value, value);
		}

		public override string ToString() => $"{base.ToString()}, text \"{text}\"";
	}

	public class Image : MonoBehaviour { }

	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class GridLayoutGroup : MonoBehaviour { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => listeners.Add(call);

		public void Invoke()
		{
			foreach (var listener in listeners.ToArray())
			{
				listener();
			}
		}
	}
}

namespace UnityEngine.Rendering.PostProcessing
{
	/// <summary>
	/// A stand-in for the post-processing package: a volume only holds its profile and weight.
	/// </summary>
	public class PostProcessVolume : MonoBehaviour
	{
		public PostProcessProfile profile;
		public float weight = 1f;

		public override string ToString() => $"{base.ToString()}, profile {profile?.name}, weight {weight}";
	}

	public class PostProcessProfile : ScriptableObject { }
}
