/*
 * Runs a TouchDevice inside a MonoBehaviour that the player loop steps, with the mouse standing in
 * for a finger. It checks the phase and direction reported each frame. Frame sets the mouse
 * position and button, then steps one frame so that Finger.Update reads them.
 */
using UnityEngine;
using Xunit;

public class TouchTests
{
	// Reads the device in Update, as ActionManager and ActionTouch do.
	class Finger : MonoBehaviour
	{
		public TouchDevice device = new TouchDevice();
		public TouchDevice.eResult phase;
		public TouchDevice.eDirType dir;

		void Start() { device.Start(); }
		void Update() { phase = device.Update(10.0f); dir = device.result(); }
	}

	static Finger Touch()
	{
		Scene.Boot();
		Finger finger = new GameObject("Finger").AddComponent<Finger>();
		// One step runs Start on the device before the first Frame.
		PlayerLoop.Step();
		return finger;
	}

	static void Frame(float x, float y, bool pressed)
	{
		Input.SetMouse(new Vector3(x, y, 0), pressed);
		PlayerLoop.Step();
	}

	[Fact]
	public void FlickGivesDownDragWithDirectionAndUp()
	{
		Finger f = Touch();
		Frame(100, 100, false);
		Assert.Equal(TouchDevice.eResult.None, f.phase);

		Frame(100, 100, true);
		Assert.Equal(TouchDevice.eResult.Down, f.phase);
		Assert.Equal(TouchDevice.eDirType.None, f.dir);

		// A move of 60 to the left while still pressed reports Drag and Left.
		Frame(40, 100, true);
		Assert.Equal(TouchDevice.eResult.Drag, f.phase);
		Assert.Equal(TouchDevice.eDirType.Left, f.dir);

		// On release the last direction is still reported.
		Frame(40, 100, false);
		Assert.Equal(TouchDevice.eResult.Up, f.phase);
		Assert.Equal(TouchDevice.eDirType.Left, f.dir);

		// One frame after Up, the phase goes back to None.
		Frame(40, 100, false);
		Assert.Equal(TouchDevice.eResult.None, f.phase);

		Frame(40, 100, true);
		Assert.Equal(TouchDevice.eResult.Down, f.phase);
		// A new press starts again with no direction.
		Assert.Equal(TouchDevice.eDirType.None, f.dir);
	}

	[Fact]
	public void DeadZoneThenDirectionOfTheFingerFromItsStart()
	{
		Finger f = Touch();
		Frame(100, 100, true);

		// A move of 10 on each axis still reports Drag, but with no direction yet. A move of 11 on
		// one axis is enough for a direction.
		Frame(110, 90, true);
		Assert.Equal(TouchDevice.eResult.Drag, f.phase);
		Assert.Equal(TouchDevice.eDirType.None, f.dir);

		Frame(111, 100, true);
		Assert.Equal(TouchDevice.eDirType.Right, f.dir);
		Frame(100, 160, true);
		Assert.Equal(TouchDevice.eDirType.Up, f.dir);
		Frame(100, 40, true);
		Assert.Equal(TouchDevice.eDirType.Down, f.dir);
		// Moves of 60 left and 20 down report Left, so the larger axis decides the direction.
		Frame(40, 80, true);
		Assert.Equal(TouchDevice.eDirType.Left, f.dir);

		// Direction is measured from where the press started, not from the last frame. Coming back
		// near the start clears it.
		Frame(105, 95, true);
		Assert.Equal(TouchDevice.eDirType.None, f.dir);
	}
}
