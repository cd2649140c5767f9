// A plain stand-in for the Unity engine, which these machines lack: the built-in components and the assets
// they use. Nothing is drawn or heard: what changes on screen or starts playing is printed, the rest each
// component gives in its ToString.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Position and rotation, local to the parent; a child follows its parent.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		public Transform parent { get; private set; }

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		/// <summary>
		/// Keeps the world position and rotation.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			var (worldPosition, worldRotation) = (position, rotation);
			parent?.children.Remove(this);
			parent = newParent;
			parent?.children.Add(this);
			position = worldPosition;
			rotation = worldRotation;
		}

		/// <summary>
		/// About the local axis.
		/// </summary>
		public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		public override string ToString() => $"{base.ToString()}: position {position}, rotation {rotation.eulerAngles}";
	}

	/// <summary>
	/// Perspective, 60 degrees of vertical field of view, on a 1920 by 1080 screen.
	/// </summary>
	public class Camera : Behaviour
	{
		const float Width = 1920f;
		const float Height = 1080f;
		static readonly float tanHalfView = (float)Math.Tan(30 * Mathf.Deg2Rad);

		/// <summary>
		/// x and y from 0 to 1 across the screen; z the depth in front of the camera, negative behind.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			var x = local.x / (local.z * tanHalfView * Width / Height);
			var y = local.y / (local.z * tanHalfView);
			return new Vector3((x + 1) / 2, (y + 1) / 2, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var viewport = WorldToViewportPoint(position);
			return new Vector3(viewport.x * Width, viewport.y * Height, viewport.z);
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>
	/// Plays until its clip's length has passed, or for ever when it loops.
	/// </summary>
	public class AudioSource : Behaviour
	{
		AudioClip playing;
		float startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying => playing != null && (loop || Time.time - startTime < playing.length);

		public void Play()
		{
			playing = clip;
			startTime = Time.time;
			if (clip != null)
			{
				Engine.Show($"{name} plays {clip.name}");
			}
		}

		public override string ToString() => $"{base.ToString()}, clip {clip?.name}, volume {volume}, loop {loop}, playing {isPlaying}";
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Color color { get; set; } = Color.white;

		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0f;

		public override string ToString() => $"color {color}" + string.Concat(floats.Select(f => $", {f.Key} {f.Value}"));
	}

	/// <summary>
	/// Its material is its own, made on first use.
	/// </summary>
	public class Renderer : Component
	{
		Material material_;

		public Material material => material_ ??= new Material();

		public override string ToString() => $"{base.ToString()}: {material}";
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }

	public sealed class Sprite : Object { }

	public class SpriteRenderer : Renderer
	{
		Sprite sprite_;

		public Sprite sprite
		{
			get => sprite_;
			set => Engine.ShowChange(this, ref sprite_, value, value?.name);
		}

		public override string ToString() => $"{base.ToString()}, sprite {sprite?.name}";
	}

	public enum ParticleSystemStopBehavior
	{
		StopEmittingAndClear,
		StopEmitting,
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => isPlaying = false;

		public override string ToString() => $"{base.ToString()}: playing {isPlaying}";
	}

	public class Animator : Behaviour { }
}
