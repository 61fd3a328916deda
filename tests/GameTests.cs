using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine stand-in and Constants are static, so each test starts from a fresh engine.
public class GameTests {

	public GameTests() {
		Engine.Reset();
	}

	[Fact]
	public void PropsTurnAtTheirRatesPerSecond() {
		GameObject capsule = new GameObject("Capsule");
		capsule.AddComponent<CapsuleMove>();
		GameObject cylinder = new GameObject("Cylinder");
		cylinder.AddComponent<CylinderMovement>().speed = 90;
		RotatingBar bar = new GameObject("Bar").AddComponent<RotatingBar>();
		bar.speed = 2;
		bar.x = 10;
		bar.y = 20;
		bar.z = 30;

		Engine.Frame(1f);

		Assert.Equal("(0.00, 320.00, 0.00)", capsule.transform.eulerAngles.ToString());
		Assert.Equal("(90.00, 0.00, 0.00)", cylinder.transform.eulerAngles.ToString());
		Assert.Equal("(20.00, 40.00, 60.00)", bar.transform.eulerAngles.ToString());
	}
}
