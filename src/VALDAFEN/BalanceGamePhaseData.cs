/*
 * Holds inspector-set tuning and scene references for the balance phase: where an attempt starts,
 * where a fall returns the character, the tilt limit and speed, the required duration, and two
 * audio clips.
 */
using UnityEngine;

namespace VALDAFEN
{
	public class BalanceGamePhaseData : UnitySingleton<BalanceGamePhaseData>
	{
		[SerializeField] private GameObject balancePoint = default;
		[SerializeField] private GameObject originPoint = default;
		/// <summary>
		/// Tilt limit in degrees, applied symmetrically from -maxAngle to +maxAngle.
		/// </summary>
		[SerializeField] private float maxAngle = default;
		/// <summary>
		/// Degrees per second; it is multiplied by Time.deltaTime to give each frame's rotation.
		/// </summary>
		[SerializeField] private float fallingSpeed = default;
		[SerializeField] private float balanceDuration = default;
		[SerializeField] private AudioClip fallAudio = default;
		[SerializeField] private AudioClip endPhaseAudio = default;

		public GameObject BalancePoint => balancePoint;
		public GameObject OriginPoint => originPoint;
		public float MaxAngle => maxAngle;
		public float FallingSpeed => fallingSpeed;
		public float BalanceDuration => balanceDuration;
		public AudioClip FallAudio => fallAudio;
		public AudioClip EndPhaseAudio => endPhaseAudio;
	}
}
