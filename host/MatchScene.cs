// The scene table's match scenes: "Match" (SCGameControl and what it looks up) and "Autoplay" (the simulated match).
// Geometry the game's code implies: the pitch is centred on the origin along z; the striker stands at z=+10 facing -z
// with his stumps (stumps1) behind him at z=+11 and the keeper at z=+14; the bowler runs in from z=-20 to z=-11;
// the boundary is 50 around the origin. Every camera angle sits behind the striker at (0,8,24) looking at the
// pitch's centre with a field of view of 60 on a portrait screen of 1080x1920 (world -x is screen right), so the
// striker is at about screen (540,628) and a shot is aimed by holding the mouse on the ground where it should go:
//   `mouse 1000 560 S` the off side behind square ("LeftTop", the tutorial's first shot; 0.2 s is enough there,
//   as the tutorial holds the ball at the bat), `mouse 300 900 S` the leg side towards the bowler ("RightBottom",
//   the tutorial's power hit, held over 0.4 s); in other matches the release must fall while the ball is at the bat.
//   Bowling: hold on the pitch, e.g. `mouse 600 880 0.5`, during the run-up (about 1.5 s after the ball starts).
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the "Match" scene: one SCGameControl object whose fields are filled with children
    /// placed to the geometry described above.
    /// </summary>
    static void Match()
    {
        GameObject game = new GameObject("SCGameControl");
        SCGameControl control = game.AddComponent<SCGameControl>();
        control.enableManualRunning = true; // runs come from UIRunControl/btnRun; the tutorial's run stage asks for it
        Transform g = game.transform;

        // pitch and ground: thin boxes whose tops are at y=0
        control.pitchCollider = Box(g, "pitchCollider", new Vector3(3f, 0.1f, 24f));
        control.groundCollider = Box(g, "groundCollider", new Vector3(120f, 0.1f, 120f));

        // stumps1 is the striker's end (z=+11, behind the striker at z=+10) and stumps2 the
        // bowler's end. The GetComponent calls below rely on Child having added SCStumps.
        control.stumps1 = At(Child(g, "stumps1", typeof(SCStumps)), 0f, 11f);
        control.stumps2 = At(Child(g, "stumps2", typeof(SCStumps)), 0f, -11f);
        control.stumpsBatter = control.stumps1.GetComponent<SCStumps>();
        control.stumpsBowler = control.stumps2.GetComponent<SCStumps>();

        // the cricketers: each with a "playerParent" holding its CricketerCreator
        control.bowler = Player(g, "bowler", out control.bowlerPlayerParent, out control.creatorBowler);
        control.batter1 = Player(g, "batter1", out control.batter1PlayerParent, out control.creatorBatter1);
        control.batter2 = Player(g, "batter2", out control.batter2PlayerParent, out control.creatorBatter2);
        // The bowler's run-up is along x=1, from z=-20 to the crease at z=-11.
        control.bowlingStart = At(Child(g, "bowlingStart"), 1f, -20f);
        control.bowlingEnd = At(Child(g, "bowlingEnd"), 1f, -11f);
        control.batter1StartPos = At(Child(g, "batter1StartPos"), 0f, 10f);
        control.batter1RunTo = At(Child(g, "batter1RunTo"), 0f, -10f);
        // The batters swap ends when running: batter1 goes from z=+10 to -10 and batter2 the other
        // way, 1.5 apart in x.
        control.batter2StartPos = At(Child(g, "batter2StartPos"), -1.5f, -10f);
        control.batter2RunTo = At(Child(g, "batter2RunTo"), -1.5f, 10f);

        // fielders: the first child is the prototype; the first position is the keeper's
        control.fieldersParent = Child(g, "fieldersParent").transform;
        // This must be fieldersParent's first child, because it serves as the fielder prototype.
        Player(control.fieldersParent, "fielder", out _, out _);
        control.fielderPositionsParent = Child(g, "fielderPositionsParent").transform;
        // (the tutorial's first ball leaves out 3,4,5,9,10,13: the leg side, +x for a right-handed striker)
        float[] positions = { 0, 14, -2.5f, 15, -22, 8, 22, 8, 20, -5, 25, 35, -20, -5, -8, -20, -25, 35, 8, -20, 35, -10, -12, -38, -36, -8, 12, -38, -8, 16, -40, 12 };
        for (int i = 0; i < positions.Length; i += 2)
        {
            At(Child(control.fielderPositionsParent, "position" + i / 2), positions[i], positions[i + 1]);
        }

        // ball, its shadow (with the bounce's particles) and the markers
        control.ball = Child(g, "ball").transform;
        control.ballShadow = Child(g, "ballShadow").transform;
        Child(control.ballShadow, "particles", typeof(ParticleSystem));
        control.marker_Ball = Child(g, "marker_Ball", typeof(Image)).GetComponent<Image>();
        for (int i = 0; i < 3; i++)
        {
            Child(control.marker_Ball.transform, "marker" + i, typeof(Image));
        }
        control.uiBowlingTiming = Child(g, "uiBowlingTiming").transform;
        Child(Child(control.uiBowlingTiming, "ImgBackground").transform, "txtTiming", typeof(Text));
        control.uiPlayerMarker = Child(g, "uiPlayerMarker", typeof(UITrackTransformPosition)).GetComponent<UITrackTransformPosition>();
        Child(control.uiPlayerMarker.transform, "card", typeof(UIPlayerCard));

        // camera angles, all behind the striker; the main camera with its shake
        GameObject camera = Child(g, "mainCamera", typeof(Camera), typeof(CameraShake));
        camera.tag = "MainCamera";
        control.mainCamera = camera.GetComponent<Camera>();
        control.mainCamera.fieldOfView = 30f;
        // At takes x, z, then y, so this puts the camera at (0,8,24) looking at the origin.
        At(camera.transform, 0f, 24f, 8f).LookAt(Vector3.zero);
        control.cameraAnglesParent = Child(g, "cameraAnglesParent").transform;
        Transform lookAt = Child(g, "cameraLookAt").transform;
        foreach (string angle in new[] { "Waiting", "RunningIn", "EndOfOver", "BatterCloseUp", "AfterBall", "SetupMatchRequirement" })
        {
            // Every angle shares the main camera's spot. Its fieldOfViewStartOverride of 60 is the
            // view the striker's screen position depends on.
            Transform t = At(Child(control.cameraAnglesParent, angle, typeof(CameraAngleData)), 0f, 24f, 8f);
            CameraAngle data = t.GetComponent<CameraAngleData>().data;
            data.angleTransform = t;
            data.lookAtTransform = lookAt;
            data.fieldOfViewStartOverride = 60f;
            data.fieldOfViewMultiplier = 1f;
            data.fieldOfViewMultiplierSpeed = 1f;
            data.lookSpeed = 60f;
            data.movementSpeed = 10f;
        }

        // the HUD: popups go under SCUIControl; the field map needs its images (the last is the ball)
        GameObject ui = Root<SCUIControl>();
        GameObject fieldMap = Child(ui.transform, "fieldMap", typeof(UIGameplayFieldMap));
        // There are 12 images: fielder0..fielder10, then "ball" last, as the field map expects.
        for (int i = 0; i < 12; i++)
        {
            Child(fieldMap.transform, i < 11 ? "fielder" + i : "ball", typeof(Image));
        }
        Root<UIScorebox>();
        Root<UIRunControl>();
        Root<UIBattingTimingMeter>();
    }

    static BoxCollider Box(Transform parent, string name, Vector3 size)
    {
        BoxCollider box = Child(parent, name, typeof(BoxCollider)).GetComponent<BoxCollider>();
        box.size = size;
        // Shifting the centre down by half the height puts the top face at the object's y. For
        // example, a height of 0.1 gives a centre of -0.05 and a box spanning -0.1..0.
        box.center = new Vector3(0f, -size.y / 2f, 0f);
        return box;
    }

    /// <summary>
    /// The argument order is x, z, y, with y defaulting to ground level.
    /// </summary>
    static Transform At(GameObject go, float x, float z, float y = 0f)
    {
        return At(go.transform, x, z, y);
    }

    static Transform At(Transform t, float x, float z, float y = 0f)
    {
        t.position = new Vector3(x, y, z);
        return t;
    }

    /// <summary>
    /// Creates name/playerParent/player, with the CricketerCreator on the innermost object. Returns
    /// the outer transform.
    /// </summary>
    static Transform Player(Transform parent, string name, out Transform playerParent, out CricketerCreator creator)
    {
        Transform t = Child(parent, name).transform;
        playerParent = Child(t, "playerParent").transform;
        creator = Child(playerParent, "player", typeof(CricketerCreator)).GetComponent<CricketerCreator>();
        return t;
    }

    static void Autoplay()
    {
        Root<SCAutoplayGameControl>();
    }
}
