// Stand-in for the scenes, which are engine assets: per scene, the blank objects (name, tag, script) that the code finds in it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        public const string First = "GameStart";
        static Settings settings;

        public static void Use(Settings s)
        {
            settings = s;
            Engine.SceneLoader = Load;
        }

        /// <summary>A blank scene object: inactive until its inspector values are set, then woken.</summary>
        static GameObject Make(string name, Transform parent, string tag, params Type[] scripts)
        {
            GameObject go = Engine.CreateBlank(name);
            if (tag != null) go.tag = tag;
            if (parent != null) { go.transform.SetParent(parent, false); go.layer = parent.gameObject.layer; go.SetActive(true); }
            foreach (Type t in scripts) go.AddComponent(t);
            return go;
        }

        static void Wake(params GameObject[] objects)
        {
            foreach (GameObject go in objects) go.SetActive(true);
        }

        public static void Load(string scene)
        {
            switch (scene)
            {
                case First: LoadFirst(); break;
                case "Garage": LoadGarage(); break;
                case "Park": LoadGarage(); Wake(Make("Park", null, null)); break;
                case "SceneDefault": break;
                default:
                    Type test = Engine.FindScriptType(scene);
                    if (test == typeof(UI_CarGM))
                    {
                        // The GM console, which nothing opens, over the start scene: log in, then send commands.
                        LoadFirst();
                        GameObject gm = Make(scene, GameObject.Find("2DUI").transform, null);
                        UI_CarGM console = gm.AddComponent<UI_CarGM>();
                        console.textList = Make("textList", gm.transform, null, typeof(UILabel), typeof(MCUI_ChatList)).GetComponent<MCUI_ChatList>();
                        console.ShowUI();
                        break;
                    }
                    if (test != null) { Wake(Make(scene, null, null, test)); break; }
                    LoadTrack(scene);
                    break;
            }
        }

        static void LoadFirst()
        {
            GameObject ui = Make("2DUI", null, "UIRoot", typeof(UIRoot), typeof(DontDestroy));
            ui.layer = LayerMask.NameToLayer("2DUI");
            GameObject cam = Make("2D_UICamera", ui.transform, null, typeof(Camera), typeof(UICamera));
            cam.GetComponent<Camera>().orthographic = true;
            GameObject login = Make("UI_carLogin", ui.transform, null, typeof(UI_carLogin));
            GameObject connect = Make("UI_Connect", ui.transform, null, typeof(UI_Connect));
            GameObject update = Make("UI_Update", ui.transform, null, typeof(UI_Update));
            GameObject loading = Make("UI_carLoading", ui.transform, null, typeof(UI_carLoading));

            GameObject net = Make("NetworkMgr", null, null, typeof(NetworkMgr), typeof(DontDestroy));
            NetworkMgr mgr = net.GetComponent<NetworkMgr>();
            mgr.GateIP = settings.GateIP;
            mgr.GatePort = settings.GatePort;

            GameObject start = Make("GameStart", null, null, typeof(CRGameStart), typeof(DontDestroy));
            CRGameStart gs = start.GetComponent<CRGameStart>();
            gs.isDebug = settings.Debug;
            gs.isGuide = settings.Guide;
            gs.useAnySDK = settings.AnySDK;
            gs.useQQSDK = settings.QQSDK;
            gs.isOutLine = false;

            // The web build's page talks to the scripts through the WebManager object.
            if (Application.isWebPlayer) Wake(Make("WebManager", null, null, typeof(WebManager), typeof(DontDestroy)));
            Wake(ui, net, start);
        }

        static void LoadGarage()
        {
            GameObject cam = Make("Main Camera", null, "MainCamera", typeof(Camera), typeof(AudioListener));
            GameObject sun = Make("Directional light", null, null, typeof(Light));
            sun.GetComponent<Light>().type = LightType.Directional;
            GameObject garageLight = Make("GarageLight", null, null);
            Make("Point light", garageLight.transform, null, typeof(Light));
            GameObject hall = Make("HallLight", null, null, typeof(Light));
            GameObject carBase = Make("CarBase", null, "CarBase", typeof(MeshRenderer));
            Wake(cam, sun, garageLight, hall, carBase);
        }

        static void LoadTrack(string scene)
        {
            GameObject cam = Make("Main Camera", null, "MainCamera", typeof(Camera), typeof(AudioListener));
            // The track: two start points and the two path clips the cars run along (blank clips of a set length).
            GameObject asset = Make("CRSceneAsset", null, null, typeof(CRSceneAsset));
            CRSceneAsset track = asset.GetComponent<CRSceneAsset>();
            track.PlayerStartPoint = Make("PlayerStartPoint", asset.transform, null).transform;
            track.AIStartPoint = Make("AIStartPoint", asset.transform, null).transform;
            track.AIStartPoint.localPosition = new Vector3(3f, 0f, 0f);
            track.playerAniClip = new AnimationClip { name = scene + "_player", length = 300f, wrapMode = WrapMode.ClampForever };
            track.aiAniClip = new AnimationClip { name = scene + "_ai", length = 300f, wrapMode = WrapMode.ClampForever };
            // Its challenge marks, which the path clip's events name (QTE_Tip, QTE_ID): a short one to the left (type 1)
            // and a held one to the right (type 2), each a tenth of the track long.
            for (int id = 1; id <= 2; id++)
            {
                QtePoint mark = Make("QtePoint" + id, asset.transform, null, typeof(QtePoint)).GetComponent<QtePoint>();
                mark.id = id;
                mark.type = id;
                mark.direction = id == 1 ? (int)QTEDirection.left : (int)QTEDirection.right;
                mark.angle = 30f;
                mark.time = 0.5f;
            }
            GameObject finish = Make("race_finish_line", null, null);
            Wake(cam, asset, finish);
        }
    }
}
