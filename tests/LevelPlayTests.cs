using UnityEngine;
using Xunit;
using static UnityEngine.TouchPhase;
using static Xunit.Assert;

public class LevelPlayTests : GameTest
{
	Collider bc;
	Rigidbody rb;
	OnDown pad;

	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
	static void Near(Vector3 e, Vector3 a) => True((e - a).magnitude < .01f, $"{e} != {a}");
	static int P(string key) => PlayerPrefs.GetInt(key);
	static string Scene => Application.loadedLevelName;
	static Transform Tr() => new GameObject("T").transform;
	static TextMesh Tm() => new GameObject("T").AddComponent<TextMesh>();
	static void Touch(float x, float y, TouchPhase p, float dx = 0, float dy = 0) => Input.touches = new[] { new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = p } };
	void Hit(Component c, string m = "OnCollisionEnter", Collider by = null) => c.SendMessage(m, new Collision(by ?? bc));

	forceToBall Ball()
	{
		pad = Add<OnDown>("Pad");
		(pad.cam = pad.gameObject.AddComponent<Camera>()).transform.position = V(0, 100, 0);
		var f = Add<forceToBall>("Ball");
		rb = f.gameObject.AddComponent<Rigidbody>();
		bc = f.gameObject.AddComponent<Collider>();
		(f.tag, f.con) = ("Player", pad.gameObject);
		On(pad, f);
		return f;
	}

	Vector3 Push(params KeyCode[] k)
	{
		Input.keys.UnionWith(k);
		Host.Frame();
		Input.keys.Clear();
		// One frame's velocity divided by .02 gives the values asserted below; zeroing it keeps
		// each push independent of the last.
		var v = rb.velocity / .02f;
		rb.velocity = Vector3.zero;
		return v;
	}

	[Fact]
	public void BallSteersAndCameraOrbits()
	{
		// camEulers is static, so it must be set before the camera starts. Yaw 90 faces +x, which
		// puts the camera 5 units behind the ball at (-5, 0, 0).
		rotateonmouse.camEulers = V(0, 90, 0);
		var cam = Add<rotateonmouse>("Cam");
		var t = cam.transform;
		var f = Ball();
		(rb.mass, cam.target, f.camDir) = (2, f.transform, t);
		new GameObject("UpBtn").AddComponent<Collider>().transform.position = V(0, 100, 5);
		var rp = Add<Reposition>("UI");
		(rp.uiCam, rp.leftRef, rp.rightRef) = (pad.cam, Tr(), Tr());
		rp.leftRef.position = rp.rightRef.position = V(1, 2, 3);
		On(cam, rp);
		Host.Frame();
		Near(V(-5, 0, 0), t.position);
		// Reposition spreads the two refs to x = ±25/3 and keeps their y and z.
		Near(V(-25 / 3f, 2, 3), rp.leftRef.position);
		Near(V(25 / 3f, 2, 3), rp.rightRef.position);
		// With mass 2, W pushes 7 along the camera's +x, S pushes 3 back, and D and A push 3
		// sideways.
		Near(V(7, 0, 0), Push(KeyCode.W));
		Near(V(-3, 0, 0), Push(KeyCode.S));
		Near(V(0, 0, -3), Push(KeyCode.D));
		Near(V(0, 0, 3), Push(KeyCode.A));
		Equal(.2f, rb.drag);

		// A held touch at (400, 240) steers like W and keeps drag at .2. Releasing raises drag to
		// 2, and the next push is zero.
		Touch(400, 240, Began);
		Push();
		Touch(400, 240, Stationary);
		Near(V(7, 0, 0), Push());
		Equal(.2f, rb.drag);
		Touch(100, 300, Ended);
		Push();
		Near(Vector3.zero, Push());
		Equal(2, rb.drag);

		// A drag starting at (600, 100) leaves the camera in place, while one at (100, 300) turns
		// it.
		Touch(600, 100, Moved, 50);
		Host.Frame();
		Near(V(-5, 0, 0), t.position);
		Touch(100, 300, Moved, 10);
		Host.Frame();
		var y = t.eulerAngles.y;
		Input.touches = new Touch[0];
		// The turn carries on after the touch ends: within 0.5 s yaw grows by at least 10 more,
		// and the camera stays 5 units behind the ball.
		Host.Run(.5);
		InRange(t.eulerAngles.y, y + 10, 180);
		Near(-5 * t.forward, t.position);
		Touch(100, 300, Moved, 0, -100);
		Host.Run(.2);
		// Dragging down tilts the camera to a pitch of about 80.
		Equal(80, t.eulerAngles.x, 2);

		cam.gameObject.SetActive(false);
		var c2 = Add<rotateonmouse>("Cam2");
		c2.target = f.transform;
		On(c2);
		Host.Frame();
		// The static camEulers carry the orientation over, so a second camera starts where the
		// first one was.
		Near(t.position, c2.transform.position);

		var v = new float[2];
		// Speed after 0.6 s matches for frame times of 0.01 and 0.04, so steering force is
		// frame-rate independent.
		for (int i = 0; i < 2; i++) { Host.FrameTime = .01 + .03 * i; rb.velocity = Vector3.zero; Input.keys.Add(KeyCode.W); Host.Run(.6); v[i] = rb.velocity.magnitude; }
		Equal(v[0], v[1], 3);
	}

	checkPointMgr Level(string lvl)
	{
		// Checkpoints C1 to C3 sit at x = 10, 20 and 30; the start is at x = -5.
		Application.loadedLevelName = lvl;
		Ads();
		var f = Ball();
		var m = Add<checkPointMgr>("CPM");
		m.transform.position = V(-5, 0, 0);
		(m.curLvl, m.g, m.board, m.lifeNumber, m.timerDisplay) = (lvl, f.gameObject, Make("Board"), Tm(), Tm());
		for (int i = 1; i < 4; i++)
		{
			var c = Make("C" + i, m.gameObject);
			c.SetActive(true);
			c.transform.position = V(10 * i, 0, 0);
		}
		On(m);
		return m;
	}

	[Fact]
	public void CheckpointsSaveProgressAndTime()
	{
		var m = Level("Lvl1");
		var b = m.g.transform;
		Host.Run(1);
		Equal((10, "Lvl1", " X 10", "00:01"), (P("Life"), PlayerPrefs.GetString("curLevel"), m.lifeNumber.text, m.timerDisplay.text));
		Near(V(-5, 0, 0), b.position);
		b.position = V(10, 0, 0);
		Host.Run(.2);
		// Reaching C1 after 1 s saves checkpoint 1 and the elapsed seconds under "LT" + level.
		Equal((1, 1, false), (P("CheckPoint"), P("LTLvl1"), m.board.activeSelf));
		Host.Run(9.8);
		b.position = V(20, 0, 0);
		Host.Run(.2);
		// 1 + 9.8 + .2 gives 11 s at C2, which also shows the board.
		Equal((2, 11, "00:11", true), (P("CheckPoint"), P("LTLvl1"), m.timerDisplay.text, m.board.activeSelf));
		var e = Add<EndOfLvl>("Goal");
		(e.thislvl, e.nextLevel, e.levelCompleteScreen) = ("Lvl1", "Lvl2", Make("Done"));
		On(e);
		b.position = V(31, 0, 0);
		e.SendMessage("OnTriggerEnter", bc);
		Host.Run(1);
		// Finishing resets the checkpoint to 0 and saves the next level.
		Equal((0, "Lvl2"), (P("CheckPoint"), PlayerPrefs.GetString("curLevel")));
	}

	[Fact]
	public void OnlyTheSavedLevelResumes()
	{
		// A run resumes only when the loaded level equals the saved "curLevel". Then the ball
		// starts at checkpoint 2 (x = 20), the timer continues from 75 s (75 + 1 = 01:16) and the
		// water sits at 6.5. Otherwise the ball starts at x = -5 and the timer at 00:01.
		foreach (var (lvl, x, time, wy) in new[] { ("Lvl3", 20f, "01:16", 6.5f), ("Lvl2", -5f, "00:01", 1f) })
		{
			Host.Reset();
			PlayerPrefs.SetString("curLevel", "Lvl3");
			PlayerPrefs.SetInt("CheckPoint", 2);
			PlayerPrefs.SetInt("LT" + lvl, 75);
			var m = Level(lvl);
			var w = Add<waterLevel>("W");
			(w.waterPlane = Tr()).position = V(1, 1, 1);
			On(w);
			Host.Run(1);
			Near(V(x, 0, 0), m.g.transform.position);
			Near(V(1, wy, 1), w.waterPlane.position);
			Equal(time, m.timerDisplay.text);
		}
	}

	[Fact]
	public void DeathAndLava()
	{
		var f = Ball();
		var zone = Add<GameOver>("Zone");
		var rock = Make("Rock").AddComponent<Rigidbody>();
		(f.life_of_player, zone.isFloatingWater) = (3, true);
		(rock.position, rock.velocity, zone.respawnables) = (V(5, 0, 0), V(1, 0, 0), new[] { rock });
		var crate = Make("Crate");
		crate.AddComponent<Rigidbody>().tag = "Destroy";
		var lava = Add<LavaScript>("Lava");
		lava.lava = lava.gameObject.AddComponent<ParticleSystem>();
		On(zone, rock, lava, crate.transform);
		Host.Run(4.9);
		// Floating water rises .06 per second: 4.9 s gives .294.
		Equal(.06f * 4.9f, zone.transform.position.y, 3);
		// A "Destroy"-tagged body hitting the zone is deactivated, and respawnables go back to
		// their start position with zero velocity.
		Hit(zone, by: crate.AddComponent<Collider>());
		False(crate.activeSelf);
		Equal((V(5, 0, 0), Vector3.zero), (rock.position, rock.velocity));
		lava.SendMessage("OnTriggerEnter", bc);
		// The first lava contact loads no scene at once.
		Null(Scene);

		rb.velocity = V(1, 0, 0);
		// Hitting the zone resets the ball, costs a life (3 → 2) and loads "Menu".
		Hit(zone);
		Host.Run(.1);
		Equal((Vector3.zero, 2, "Menu"), (rb.position, P("Life"), Scene));
		Host.Run(.2);
		f.life_of_player = 1;
		// On the last life, lava sets Life to 0 and loads "HomeScreen".
		lava.SendMessage("OnTriggerEnter", bc);
		Equal((0, "HomeScreen"), (P("Life"), Scene));
		// With isLife false, the zone refills Life to 10.
		f.isLife = false;
		Hit(zone);
		Equal((10, "Menu"), (P("Life"), Scene));
	}

	[Fact]
	public void Obstacles()
	{
		bc = new GameObject("Ball").AddComponent<Collider>();
		bc.gameObject.AddComponent<Rigidbody>();
		var way = Make("Way").AddComponent<Animator>();
		var (k1, k2, k3) = (Add<keyHit>("K1"), Add<keyHit>("K2"), Add<keyHit>("K3"));
		var s = new[] { Make("S"), Make("S") };
		foreach (var g in s) g.AddComponent<woodShake>().isRockBridge = g == s[1];
		(k1.way, k1.isSupportNeeded, k1.supports) = (way.gameObject, true, s);
		(k2.isTransformMove, k2.objTrans, k2.targetPos, k2.timeBreak) = (true, Tr(), V(0, 3, 0), 7);
		(k3.isTransformRotate, k3.objTrans) = (true, Tr());
		var (r, pp, k) = (Add<keyhit2>("R"), Add<keyhit2>("P"), Add<keyhit2>("K"));
		(r.isRotate, r.mul, pp.isPingPong, pp.transform.position) = (true, 90, true, V(5, 5, 5));
		var ws = (k.jack = Make("Jack")).AddComponent<woodShake>();
		ws.enabled = false;
		var (o, ice, pb) = (Add<forceToObs>("O"), Add<SlipperyIce>("Ice"), Add<pingball>("Ping"));
		(o.tr, ice.slippryIce) = (Tr(), new PhysicMaterial());
		On(k1, k2, k3, s[0].transform, s[1].transform, r, pp, k, o, ice, pb, ws);
		Host.Run(1);
		// Shaking supports stay within .08 of their start, and the rock bridge sinks to about y =
		// -1.
		InRange(s[0].transform.position.magnitude, 1e-6f, .08f);
		InRange(s[1].transform.position.y, -1.06f, -.94f);
		Equal(90, r.transform.eulerAngles.z, 2);
		Equal(2, pb.transform.eulerAngles.z, 3);

		// Each obstacle gets one ball collision; only k1's way receives "Unlock".
		foreach (var c in new Component[] { k1, k2, k3, k, o, ice }) Hit(c);
		Equal(new[] { "Unlock" }, way.triggers);
		// Ice swaps in its material on contact and clears it on exit.
		Same(ice.slippryIce, bc.material);
		Hit(ice, "OnCollisionExit");
		Null(bc.material);
		Host.Run(.5);
		// The push stops on exit, so o.tr keeps its x afterwards.
		Hit(o, "OnCollisionExit");
		var x = o.tr.localPosition.x;
		InRange(x, -1.2f, -1f);
		Host.Run(1);
		Equal(x, o.tr.localPosition.x);
		InRange(k.jack.transform.position.magnitude, 1e-6f, .08f);
		Equal(5, pb.transform.eulerAngles.z, 3);
		Near(V(5, 2.25f, 5), pp.transform.position);

		Host.Run(.5);
		foreach (var g in s)
		{
			var w = g.GetComponent<woodShake>();
			Near(Vector3.zero, g.transform.position);
			False(w.enabled || w.isRockBridge);
		}
		Equal(-.05f, k1.transform.localPosition.z, 3);
		Equal(358.48f, k3.objTrans.localEulerAngles.z, 2);
		Hit(k1, "OnCollisionExit");
		Equal(2, way.triggers.Count);
		// k2 reaches targetPos about 4 s after its hit and returns to its start once timeBreak 7
		// has passed.
		Host.Run(4.1);
		Near(V(0, 3, 0), k2.objTrans.position);
		Host.Run(7);
		Near(Vector3.zero, k2.objTrans.position);
	}
}
