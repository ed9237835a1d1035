// The editor's part: builds the level, then plays a frame for each typed line.
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

// The level is stored in Scene.level rather than run inline, so Application.LoadLevel can clear
// every object and rebuild the same starting layout by calling it again.
Scene.level = () => {
	new GameObject ("Ground") { transform = { localPosition = new (0, -0.5f, 0) } }.AddComponent<BoxCollider> ().size = new (100, 1, 100);
	// Built through the recipe constructor, the shell is not placed in the scene. Each Instantiate
	// runs this lambda afresh and returns a new live shell.
	var shell = new GameObject (() => {
		var g = new GameObject ("Shell");
		g.AddComponent<Rigidbody> ();
		g.AddComponent<BoxCollider> ().size = new (0.2f);
		g.AddComponent<MeshRenderer> ();
		var b = g.AddComponent<BulletController> ();
		(b.explosion, b.sound, b.trail) = (g.AddComponent<ParticleSystem> (), g.AddComponent<AudioSource> (), g.AddComponent<ParticleSystem> ());
		return g;
	});
	Transform Tank (string id, float z, float yaw)
	{
		var tank = new GameObject ("Tank" + id) { tag = "Player", transform = { localPosition = new (0, 0, z), localEulerAngles = new (-90, yaw, 0) } };
		tank.AddComponent<Rigidbody> ();
		tank.AddComponent<BoxCollider> ().size = new (2, 1, 3);
		var barrel = new GameObject ("Barrel" + id) { transform = { parent = tank.transform, localPosition = Vector3.UnitZ, localEulerAngles = new (80, 0, 0) } };
		var c = barrel.AddComponent<BarrelController> ();
		(c.controller, c.barrelSource, c.particle, c.bulletPrefab, c.firePoint) = (tank.AddComponent<ThirdPersonCharacter> (), barrel.AddComponent<AudioSource> (), barrel.AddComponent<ParticleSystem> (), shell, barrel.transform);
		c.controller.playerID = id;
		return tank.transform;
	}
	var rig = new GameObject ("Rig").AddComponent<CameraController> ();
	// The two tanks stand 8 units apart on z, and the second is turned 180 degrees.
	rig.players = [Tank ("1", -4, 0), Tank ("2", 4, 180)];
	rig.controlledCamera = new GameObject ("Camera") { transform = { parent = rig.transform } }.AddComponent<Camera> ();
	new GameObject ("Spawner").AddComponent<ParatrooperSpawner> ().paratrooper = new GameObject (() => {
		var p = new GameObject ("Paratrooper");
		p.AddComponent<Rigidbody> ();
		p.AddComponent<Paratrooper> ().child = new GameObject ("Crate") { transform = { parent = p.transform, localPosition = new (0, 0, -1.5f) } }.transform;
		return p;
	});
};
Scene.level ();
while (Console.ReadLine () is { } line) {
	var frames = 1;
	// A bare number sets the frame count, with the last one winning. Axis=value sets an axis,
	// which persists into later lines. Any other word is a button press. Example: "Fire1
	// Horizontal=0.5 10" presses Fire1 and then runs 10 frames with Horizontal at 0.5.
	foreach (var word in line.Split (' '))
		if (int.TryParse (word, out var n))
			frames = n;
		else if (word.Split ('=') is [var axis, var value])
			Input.axes [axis] = float.Parse (value);
		else
			Input.pressed.Add (word);
	// Each frame is 0.02 s, so 50 frames simulate one second. A button press is seen only in the
	// first frame, since Step clears pressed.
	for (; frames > 0; frames--)
		Scene.Step (0.02f);
	// After the frames run, one line lists each object's name and world position to two decimals.
	Console.WriteLine (string.Join (" ", Scene.objects.Select (o => $"{o.name} {o.transform.position:F2}")));
}
