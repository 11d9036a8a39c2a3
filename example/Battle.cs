// The OneOnOneDeathBattle scene and its map, built in code in place of the missing assets.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void Battle()
        {
            GameObject map = Map();
            GameObject[] fighters = { Fighter("Fighter0", ShadowCloneParts), Fighter("Fighter1", MarkParts), Fighter("Fighter2", FireRainParts) };

            GameObject controller = Obj("GameController", tag: "GameController");
            GameControl game = controller.AddComponent<GameControl>();
            game.GameMode = 1;
            game.CameraFollow = Obj("CameraFollow", controller, tag: "Camera");
            CameraFollow follow = game.CameraFollow.AddComponent<CameraFollow>();
            follow.smoothing = 1;
            // 8 by 4.5 keeps a 16:9 proportion, since 8 / 4.5 ≈ 1.78.
            follow.CamSizeXOriginal = 8;
            follow.CamSizeYOriginal = 4.5f;
            Obj("SoundManager", controller).AddComponent<SoundManagerCameraFollow>();
            // The inner call runs first, so the tree is GameController/Maps/MapSelector.
            SelectDefinitionMap maps = Obj("MapSelector", Obj("Maps", controller)).AddComponent<SelectDefinitionMap>();
            maps.Map = new[] { map };
            // One slot, matching the single entry in Map.
            maps.MapInScence = new GameObject[1];

            GameObject characters = Obj("Characters", controller);
            SelectDefinitionForCharacters select = characters.AddComponent<SelectDefinitionForCharacters>();
            select.PlayMode = 1;
            select.Character = fighters;
            // Four teams of two slots each, the same length as the UI slot arrays that Slots
            // builds below.
            select.CharacterInScenceTeam1 = new GameObject[2];
            select.CharacterInScenceTeam2 = new GameObject[2];
            select.CharacterInScenceTeam3 = new GameObject[2];
            select.CharacterInScenceTeam4 = new GameObject[2];
            GameObject ui = Obj("UI");
            GameObject portraits = Obj("Portraits", ui);
            select.CharacterBeenSelectedUITeam1 = Slots(portraits, 1);
            select.CharacterBeenSelectedUITeam2 = Slots(portraits, 2);
            select.CharacterBeenSelectedUITeam3 = Slots(portraits, 3);
            select.CharacterBeenSelectedUITeam4 = Slots(portraits, 4);

            GameObject score = Obj("Score", ui);
            // Builds Score/t1/Text through Score/t4/Text, one text per team; for t = 3 the inner
            // call makes the object named "t3".
            for (int t = 1; t <= 4; t++) Obj("Text", Obj("t" + t, score)).AddComponent<Text>();
            // Obj calls SetActive(false) on both panels, so they start hidden until a script shows
            // them.
            GameObject gameEnd = Obj("GameEnd", ui, active: false);
            GameObject pausePanel = Obj("PausePanel", ui, active: false);

            // The same stage object is given to GameControl and to OneOnOneDeathBattleControl as
            // GameStageControl, so both scripts work on one object.
            GameObject stage = Obj("Stage");
            UIGameStart start = stage.AddComponent<UIGameStart>();
            start.LoadScreen = Obj("LoadScreen", ui, active: false);
            start.LoadSlider = Obj("LoadSlider", ui).AddComponent<Slider>();
            game.GameStageControl = stage;
            DeathBattleScore board = stage.AddComponent<DeathBattleScore>();
            // The score board and the battle control read the same Characters object, which also
            // holds the character selector.
            board.Characters = characters;
            board.ScoreUI = score;
            OneOnOneDeathBattleControl oneOnOne = stage.AddComponent<OneOnOneDeathBattleControl>();
            oneOnOne.Characters = characters;
            oneOnOne.SelectYourCharacter = Obj("SelectYourCharacter", ui);
            oneOnOne.SelectEnemy = Obj("SelectEnemy", ui, active: false);
            oneOnOne.GameEndUI = gameEnd;
            // WinTeam sits under GameEnd, so it stays hidden while that panel is inactive.
            oneOnOne.WinTeamNum = Obj("WinTeam", gameEnd).AddComponent<Text>();
            oneOnOne.GameStageControl = stage;

            Obj("PauseUI").AddComponent<PauseUI>().Pause = pausePanel;
            Obj("ResourcesControl").AddComponent<ResourcesControl>();
            GameObject audio = Obj("AudioDefinition");
            audio.AddComponent<AudioDefinition>().AC = new[] { Host.MakeClip("Start", 1), Host.MakeClip("Win", 2) };
            Obj("Position", audio, 0, 5);
            GameObject sources = Obj("AudioComponent", audio);
            Sound("Click", sources, 0.2f);
            Sound("Cheer", sources, 1.5f);
        }

        /// <summary>
        /// Makes the two portrait slots of one team, named by team and index: team 2 gives Team2_0
        /// and Team2_1, each with a hidden Image child.
        /// </summary>
        static GameObject[] Slots(GameObject parent, int team)
        {
            var slots = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                slots[i] = Obj($"Team{team}_{i}", parent);
                Obj("Image", slots[i], active: false).AddComponent<Image>();
            }
            return slots;
        }

        /// <summary>
        /// Returns the object rather than its AudioSource, since callers store GameObjects.
        /// </summary>
        static GameObject Sound(string name, GameObject parent, float length)
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<AudioSource>().clip = Host.MakeClip(name, length);
            return go;
        }

        /// <summary>
        /// The layer changes only when a layer name is passed; otherwise the object keeps the layer
        /// it already has.
        /// </summary>
        static BoxCollider2D Box(GameObject go, float width, float height, bool trigger, string layer = null)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
            if (layer != null) go.layer = LayerMask.NameToLayer(layer);
            return box;
        }

        /// <summary>The map: spawn points, camera limits, targets, weather, music and its colliders.</summary>
        static GameObject Map()
        {
            GameObject map = Obj("Map", tag: "Map");
            MapControl control = map.AddComponent<MapControl>();
            // The spawn points sit on y 0, the top of the ground. Teams 1 and 2 are at x ±6, and
            // teams 3 and 4 are further out at ±12.
            GameObject spawns = Obj("CharacterPosition", map);
            Obj("Team1", spawns, -6, 0);
            Obj("Team2", spawns, 6, 0);
            Obj("Team3", spawns, -12, 0);
            Obj("Team4", spawns, 12, 0);
            Obj("Position", Obj("Target", map));
            control.TargetMapPos = Obj("TargetMapPos", map);
            // The camera may move within x -30 to 30 and y -5 to 25.
            control.MinCamPos = Obj("MinCamPos", map, -30, -5).transform;
            control.MaxCamPos = Obj("MaxCamPos", map, 30, 25).transform;
            control.Light = Obj("Light", map);
            Obj("sun", control.Light);
            // There are two objects named rain: this one under Light, and the one below under the
            // map. Only the second is stored in control.rain.
            Obj("rain", control.Light, active: false);
            control.rain = Obj("rain", map, active: false);
            control.BGM = Sound("BGM", map, 120);
            control.RainPossability = 30;
            control.weatherChangeTime = 20;
            // The fifth argument of Obj is the tag. Centred at y -1 with height 2, the ground
            // spans y -2 to 0, so its top meets the spawn points, and its width of 64 covers x -32
            // to 32.
            Box(Obj("Ground", map, 0, -1, "MapColliders"), 64, 2, false, "Ground");
            Box(Obj("Floor", map, -14, 5.5f, "MapColliders"), 8, 1, false, "Floor");
            // Walls 2 wide and centred at ±31 have inner faces at ±30, the same as the camera
            // limits. A height of 24 around y 10 spans -2 to 22.
            Box(Obj("Wall", map, -31, 10, "MapColliders"), 2, 24, false, "Wall");
            Box(Obj("Wall", map, 31, 10, "MapColliders"), 2, 24, false, "Wall");
            // The air walls sit just outside the walls, spanning x 32 to 34 on each side and y -10
            // to 30, and they carry no tag.
            Box(Obj("AirWall", map, -33, 10), 2, 40, false, "AirWall");
            Box(Obj("AirWall", map, 33, 10), 2, 40, false, "AirWall");
            return Host.Prefab(map);
        }
    }
}
