/*
 * Builds the 3D world map in Awake. It instantiates the world map model and a world-space canvas
 * scaled by 0.01 beneath it, then attaches a progress widget to each of mapNode1 to mapNode8.
 * Update turns a mouse press and release on the same land collider into entering that map. It also
 * pans the camera's x within [8.8, 26.5] while the mouse drags, and any real pan cancels the
 * pending tap. The EventTrigger callbacks repeat the same pan logic. Refresh greys out lands whose
 * widget reports warStatus 0. The static helpers parse a battle table row's Map_list JSON into
 * battle groups, total clearances and the highest unlocked page.
 */
using RalsaRa;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SimpleJSON;
using System.Collections.Generic;

public class NewWorldMap : MonoBehaviour
{
    public EventTrigger et;

    private Camera m_camera;
    private Transform m_transform;
    public GameObject m_worldMapScene;
    private Canvas m_canvas;
    private Vector2 m_startPositon = Vector2.zero;
    private Vector3 m_cameraPos = Vector3.zero;
    private bool m_isDraging;
    /// <summary>
    /// Keys 1 to 8 match both the mapNodeN canvas nodes and the land_N scene objects used by Update
    /// and Refresh.
    /// </summary>
    private Map<int, WorldMapProgress> m_worldMapProgress = new Map<int, WorldMapProgress>();
    /// <summary>
    /// Land ID captured on press; 0 means no tap is pending. Drag movement resets it, so a pan
    /// never enters a map.
    /// </summary>
    private int m_buttonDownMapID;

    void Awake()
    {
        m_transform = transform;
        m_camera = m_transform.Find("Camera").GetComponent<Camera>();

        GameObject goScenePVE = CustomResources.GetPrefabByName("Model/Worldmap/worldmap");
        m_worldMapScene = GameObject.Instantiate(goScenePVE);
        m_worldMapScene.name = "worldmap";
        m_worldMapScene.transform.SetParent(m_transform);
        m_worldMapScene.transform.localPosition = Vector3.zero;
        m_worldMapScene.transform.localScale = Vector3.one;

		GameObject goScenePVEUI = CustomResources.GetPrefabByName("UI/PVE/WorldMapCanvas");
		GameObject scenePVEUI = GameObject.Instantiate(goScenePVEUI);
		scenePVEUI.name = "WorldMapCanvas";
		scenePVEUI.transform.SetParent(m_worldMapScene.transform);
		scenePVEUI.transform.localPosition = Vector3.zero;
		// This canvas scale also converts pointer pixels into camera units in the drag code.
		scenePVEUI.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		m_canvas = scenePVEUI.GetComponent<Canvas>();
		m_canvas.worldCamera = m_camera;

		et = scenePVEUI.AddComponent<EventTrigger>();

        GameObject go = CustomResources.GetPrefabByName("UI/PVE/MapProgressUI");
        // Expects nodes mapNode1 to mapNode8 under the instantiated canvas.
        for (int i = 1; i <= 8; i++ )
        {
            Transform tran = m_transform.Find("worldmap/WorldMapCanvas/mapNode" + i);
            GameObject goProgress = GameObject.Instantiate(go);
            WorldMapProgress mapProgress = goProgress.GetComponent<WorldMapProgress>();
            m_worldMapProgress.Add(i, mapProgress);
            goProgress.transform.SetParent(tran);
            goProgress.transform.localPosition = Vector3.zero;
            goProgress.transform.localScale = Vector3.one;
        }
        // Applies grey or active land states before the object is deactivated, so they are already
        // correct when it is first shown.
        Refresh();
        gameObject.SetActive(false);

        GameMain.Instance.m_worldMap = this;
    }

	// Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // When the first touch is over UI, the whole Update is skipped, including tap handling and
        // panning.
        if (Input.touchCount > 0)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                return;
            }
        }

        // 按钮按下
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = m_camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayInfo;
            if (Physics.Raycast(ray, out rayInfo))
            {
                GameObject go = rayInfo.collider.gameObject;
                Renderer[] renders=go.GetComponentsInChildren<Renderer>();
                for (int i = 0; i < renders.Length; i++)
                {
                    // Highlights every renderer under the pressed land through the _selected
                    // shader property. Release clears it.
                    renders[i].material.SetFloat("_selected", 0.5f);
                }
                
                string mapName = go.name;
                // The map ID is the name's text after the first '_', so "land_3" gives 3. A name
                // without a number there makes Convert.ToInt32 throw.
                m_buttonDownMapID = System.Convert.ToInt32(mapName.Substring(mapName.IndexOf('_') + 1));
            }

            m_isDraging = true;
            m_startPositon = Input.mousePosition;
            m_cameraPos = m_camera.transform.localPosition;
        }

        // 按钮弹起
        if (Input.GetMouseButtonUp(0))
        {
            // On release, clears the highlight on all eight lands, not only the one that was
            // pressed.
            foreach (var pair in m_worldMapProgress)
            {
                GameObject go = m_worldMapScene.transform.Find("land_" + pair.Key).gameObject;
                Renderer[] renders = go.GetComponentsInChildren<Renderer>();
                for (int i = 0; i < renders.Length; i++)
                {
                    renders[i].material.SetFloat("_selected", 0f);
                }
            }
            Ray ray = m_camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayInfo;
            if (Physics.Raycast(ray, out rayInfo))
            {
                GameObject go = rayInfo.collider.gameObject;
                string mapName = go.name;
                int mapID = System.Convert.ToInt32(mapName.Substring(mapName.IndexOf('_') + 1));

                // Enters a map only when press and release hit the same land and no drag has reset
                // the pending ID in between.
                if (m_buttonDownMapID == mapID)
                {
                    m_worldMapProgress[mapID].onEnterMap();
                }
            }
            m_buttonDownMapID = 0;
            m_isDraging = false;
        }

        if (m_isDraging)
        {
            Vector2 mousePos = Input.mousePosition;
            // Pixels are scaled by the canvas scale. A start x of 500 and a current x of 300 at
            // scale 0.01 gives an offset of 2, so dragging left moves the camera right.
            float offsetX = (m_startPositon.x - mousePos.x) * m_canvas.transform.localScale.x;
            Vector3 pos = new Vector3(m_cameraPos.x + offsetX, m_cameraPos.y, m_cameraPos.z);
            // Keeps the camera x inside [8.8, 26.5], whatever the drag distance.
            if (pos.x < 8.8f)
            {
                pos.x = 8.8f;
            }
            if (pos.x > 26.5f)
            {
                pos.x = 26.5f;
            }
            m_camera.transform.localPosition = pos;
            // At scale 0.01, 0.1 units is 10 pixels. Smaller jitter still counts as a tap.
            if (offsetX > 0.1f || offsetX < -0.1f)
            {
                m_buttonDownMapID = 0;
            }
        }
    }

    /// <summary>
    /// Each widget is refreshed with its key before its warStatus is read.
    /// </summary>
    public void Refresh()
    {
        // 刷新各个地图进度
        foreach (var pair in m_worldMapProgress)
        {
            pair.Value.Refresh(pair.Key);
            if (pair.Value.warStatus == 0)
            {
                // warStatus 0 greys the land and stops its particles and animators. Any other
                // status restores all three.
                GameObject go = m_worldMapScene.transform.Find("land_" + pair.Key).gameObject;
                Renderer[] renders = go.GetComponentsInChildren<Renderer>();
                for (int i = 0; i < renders.Length; i++)
                {
                    renders[i].material.SetFloat("_gray", 1f);
                }

                ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < particles.Length; i++)
                {
                    particles[i].gameObject.SetActive(false);
                }

                Animator[] animators = go.GetComponentsInChildren<Animator>();
                for (int i = 0; i < animators.Length; i++)
                {
                    animators[i].enabled = false;
                }
            }
            else
            {
                GameObject go = m_worldMapScene.transform.Find("land_" + pair.Key).gameObject;
                Renderer[] renders = go.GetComponentsInChildren<Renderer>();
                for (int i = 0; i < renders.Length; i++)
                {
                    renders[i].material.SetFloat("_gray", 0f);
                }

                ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < particles.Length; i++)
                {
                    particles[i].gameObject.SetActive(true);
                }

                Animator[] animators = go.GetComponentsInChildren<Animator>();
                for (int i = 0; i < animators.Length; i++)
                {
                    animators[i].enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// EventTrigger callbacks. Unlike the Update path, OnDrag cancels the pending tap on any
    /// movement.
    /// </summary>
    public void OnEndDrag(BaseEventData eventData)
    {
        m_isDraging = false;
    }

    public void OnDrag(BaseEventData eventData)
    {
        PointerEventData pointData = eventData as PointerEventData;
        Vector2 mousePos = pointData.position;
        float offsetX = (m_startPositon.x - mousePos.x) * m_canvas.transform.localScale.x;
        Vector3 pos = new Vector3(m_cameraPos.x + offsetX, m_cameraPos.y, m_cameraPos.z);
        if (pos.x < 8.8f)
        {
            pos.x = 8.8f;
        }
        if (pos.x > 26.5f)
        {
            pos.x = 26.5f;
        }
        m_camera.transform.localPosition = pos;
        m_buttonDownMapID = 0;
    }

    public void OnBeginDrag(BaseEventData eventData)
    {
        m_isDraging = true;
        PointerEventData pointData = eventData as PointerEventData;
        m_startPositon = pointData.position;
        m_cameraPos = m_camera.transform.localPosition;
    }
    /// <summary>
    /// Sums Clearance over every battle listed in the map's Map_list. Each JSON element's first
    /// child holds semicolon-separated battle IDs. Groups "a;b" and "c" with Clearances 3, 2 and 1
    /// give 6.
    /// </summary>
    public static int getMaxFightCount(int mapID)
    {
        int fightCount = 0;
        T_battleBean t_battle = SrcFactory.t_battleContainer.GetBean(mapID);
        JSONNode nameNode = JSON.Parse(t_battle.Map_list);
        for (int i = 0; i < nameNode.Count; i++)
        {
            JSONNode listJson = nameNode[i];
            string[] pveNames = listJson[0].Value.Split(';');
            foreach (var pveName in pveNames)
            {
                T_pveBean t_pve = SrcFactory.t_pveContainer.GetBean(pveName);
                fightCount += t_pve.Clearance;
            }
        }
        return fightCount;
    }

    //获得地图中各组关卡编号
    public static List<List<string>> getMapBattleList(int mapID)
    {
        List<List<string>> fightCount = new List<List<string>>();
        T_battleBean t_battle = SrcFactory.t_battleContainer.GetBean(mapID);
        JSONNode nameNode = JSON.Parse(t_battle.Map_list);
        for (int i = 0; i < nameNode.Count; i++)
        {
            List<string> num = new List<string>();
            JSONNode listJson = nameNode[i];
            string[] pveNames = listJson[0].Value.Split(';');
            foreach (var pveName in pveNames)
            {
                num.Add(pveName);
            }
            fightCount.Add(num);
        }
        return fightCount;
    }

    /// <summary>
    /// A null text gives an empty list. Each JSON element's value goes through Convert.ToInt32, so
    /// ["1","2"] gives [1, 2].
    /// </summary>
    public static List<int> StringToList(string text)
    {
        List<int> list = new List<int>();
        if (text == null) return list;

        JSONNode nameNode = JSON.Parse(text);

        for (int j = 0; j < nameNode.Count; j++)
        {
            string str = nameNode[j].Value;
            list.Add(System.Convert.ToInt32(str));
        }

        return list;
    }

    /// <summary>
    /// Returns the highest Map among battles whose Pve_num is at most the map's pass count, and
    /// never less than 1. A pass count of 4 with battles (Pve_num 0, Map 1), (3, Map 2) and (6, Map
    /// 3) gives 2.
    /// </summary>
    public static int getUnlockMapCount(int mapID)
    {
        int mapIndex = 1;

        int curIndex = Player.GetPVEPassCount(mapID, false);
        List<List<string>> fightCount =getMapBattleList(mapID);
        for (int i = 0; i < fightCount.Count;i++ )
        {
            for (int j = 0; j < fightCount[i].Count; j++)
            {
                string bID = fightCount[i][j];
                T_pveBean p = SrcFactory.t_pveContainer.GetBean(bID);
                if (p.Pve_num<= curIndex && p.Map > mapIndex)
                {
                    mapIndex = p.Map;
                }
            }
        }
        return mapIndex;
    }
}
