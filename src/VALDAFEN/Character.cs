using UnityEngine;

namespace VALDAFEN
{
	/// <summary>
	/// The player's first-person body: the mouse turns it and tilts its camera, the move keys walk it
	/// inside the world bounds. Movement starts locked, as the hero is in bed; the camera starts free.
	/// </summary>
	public class Character : UnitySingleton<Character>
	{
		[SerializeField] private Camera characterCamera = default;
		[SerializeField] private float lookSpeed = default;
		[SerializeField] private float moveSpeed = default;

		private bool movementUnlocked;
		private bool cameraMovementBlocked;

		public Camera Camera => characterCamera;

		#region Mono

		private void Start()
		{
			var inputManager = UnitySingleton<InputManager>.Instance;
			inputManager.Register(this, "Mouse X", axisValue => Turn(transform, Vector3.up, axisValue));
			inputManager.Register(this, "Mouse Y", axisValue => Turn(characterCamera.transform, Vector3.right, -axisValue));
			inputManager.Register(this, inputManager.GetKeyCode(InputManager.MOVE_FORWARD), InputState.Holded, () => Move(transform.forward));
			inputManager.Register(this, inputManager.GetKeyCode(InputManager.MOVE_BACKWARD), InputState.Holded, () => Move(-transform.forward));
			inputManager.Register(this, inputManager.GetKeyCode(InputManager.MOVE_LEFT), InputState.Holded, () => Move(-transform.right));
			inputManager.Register(this, inputManager.GetKeyCode(InputManager.MOVE_RIGHT), InputState.Holded, () => Move(transform.right));
		}

		#endregion

		public void UnlockMovement()
		{
			movementUnlocked = true;
		}

		public void BlockMovement()
		{
			movementUnlocked = false;
		}

		public void BlockCameraMovement(bool block)
		{
			cameraMovementBlocked = block;
		}

		/// <summary>
		/// Turns relative to the current rotation, so a rotation a phase has set is kept.
		/// </summary>
		private void Turn(Transform turned, Vector3 axis, float axisValue)
		{
			if (!cameraMovementBlocked)
			{
				turned.Rotate(axis, axisValue * lookSpeed);
			}
		}

		private void Move(Vector3 direction)
		{
			if (movementUnlocked)
			{
				var position = transform.position + direction * (moveSpeed * Time.deltaTime);
				transform.position = UnitySingleton<GameManager>.Instance.WorldBounds.ClosestPoint(position);
			}
		}
	}
}
