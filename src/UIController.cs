/*
 * Base controller for a level's UI. It wires the back-map, back-home and task-board buttons to
 * pop-up windows, gathers BaseTool components from the tools plate, and counts tools as they
 * finish. Subclasses supply per-level behavior through the virtual hooks. Finished tools are
 * recorded by name so each counts once, and reaching m_toolsTotalCount calls LevelFinish; replay
 * resets that progress.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;

public class UIController : MonoBehaviour {
	public ToolsPlate toolsPlate;
	public SecondTools secondTool;
	public RectTransform taskBoard;
    /// <summary>
    /// Number of distinct finished tools that triggers LevelFinish. It is public and serialized,
    /// and this class never assigns it.
    /// </summary>
    public int m_toolsTotalCount;

    static int LevelFinishCount = 0;

    private int m_toolsFinishedCount;

    public Button backMap;
    public Button backHome;
    public GameObject moreGame;
    public Text text;
    public Transform dialogBg;
	
    protected float delay_time;
    protected string soundPath;
    protected string levelname;

    protected Canvas canvas;

    List<BaseTool[]> m_toolsList = new List<BaseTool[]>();
    Dictionary<string, bool> m_toolsFinishedDic = new Dictionary<string, bool>();
    protected List<string> toolNames = new List<string>();
    protected List<bool> done = new List<bool>();
    private bool m_isLevelDone;
    public int GetFinishTooCount {
        get {
            return m_toolsFinishedCount;
        }
    }

    public string GetLevelName {
        get {
            return levelname;
        }
    }

    public int toolsTotalCount {
        get {
            return m_toolsTotalCount;
        }
    }

    public bool isLevelDone {
        get {
            return m_isLevelDone;
        }
    }

    public List<BaseTool[]> toolsList {
        get {
            return m_toolsList;
        }
    }

    protected void SetDialogState(bool state) {
		dialogBg.gameObject.SetActive(state);
		text.gameObject.SetActive(state);
	}

    public void SetButtonState(bool state)
    {
        backMap.gameObject.SetActive(state);
        taskBoard.gameObject.SetActive(state);
        moreGame.gameObject.SetActive(state);
    }

	public virtual void StartAnim(){

	}
	
	protected virtual void Start () {
        // Clearing first keeps the lists from growing if Start runs again; InitToolName then adds
        // the per-level entries.
        toolNames.Clear();
        done.Clear();
        InitToolName();
        canvas = GetComponent<Canvas>();
        // Without a tools plate nothing is registered, so getTool returns null for every name.
        if (toolsPlate != null)
        {
            toolsPlate.OnPopTools += OnShowTools;
            initTools();
        }
        
		backMap.onClick.AddListener (() => { 
            BackWindow backWin =Singleton<PopWindowMgr>.Instance.Open<BackWindow>("BackWindow", WindowAnimationType.ScaleFromCenter);
            backWin.SetBgAndClick(BackType.Map, levelname);
		});
		backHome.gameObject.SetActive (false);
		backHome.onClick.AddListener (() => { 
            BackWindow backWin =Singleton<PopWindowMgr>.Instance.Open<BackWindow>("BackWindow", WindowAnimationType.ScaleFromCenter);
            backWin.SetBgAndClick(BackType.Home, levelname);
		});
		// Clicking the task board, which needs a Button component, shows the tool names with their
		// done flags.
		taskBoard.gameObject.GetComponent<Button>().onClick.AddListener (() => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
			TaskWindow window = Singleton<PopWindowMgr>.Instance.Open<TaskWindow>("TaskWindow", WindowAnimationType.ScaleFromCenter);
            window.SetIcon(toolNames, done);
		});
	}

    protected virtual void InitToolName() {
        // Default is five not-done flags with no names; subclasses override this to match their
        // level's task list.
        done.Add(false);
        done.Add(false);
        done.Add(false);
        done.Add(false);
        done.Add(false);
    }

    void initTools() {
        BaseTool[] t = toolsPlate.GetComponentsInChildren<BaseTool>();
        AddTools(t);
	}

    void AddTools(BaseTool[] tools) {
        foreach (BaseTool t in tools) {
            // Each tool asks checkToolsEnable whether it may be used, and the base version always
            // allows it.
            t.toolEnableCheckHandler += checkToolsEnable;
        }
        m_toolsList.Add(tools);
    }

    public virtual bool checkToolsEnable(BaseTool tool) {
        return true;
    }

    public BaseTool getTool(string name) {
        foreach (BaseTool[] a in m_toolsList) {
            foreach (BaseTool t in a) {
                // Returns the first match across batches in registration order, or null if no tool
                // has that name; toolName must be non-null.
                if (t.toolName.Equals(name)) {
                    return t;
                }
            }
        }
        return null;
    }

    protected virtual void OnShowTools() {

    }

    protected void showToolParticles(Vector3 pos) {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny");
        GameObject tooleff = GameObject.Instantiate (Resources.Load<GameObject> ("Particle/1toolstar"));
		// Added under the root Canvas without keeping world position, then placed at the world
		// point pos.
		tooleff.transform.SetParent (GameObject.Find ("/Canvas").transform, false);
            
		tooleff.transform.position = pos;
    }

	protected void ShowTaskBoardParticle(Vector3 pos)
	{
		GameObject particle = GameObject.Instantiate(Resources.Load<GameObject>("Particle/particles_taskboard"));
		particle.transform.SetParent(GameObject.Find("/Canvas").transform, false);
		particle.transform.position = pos;
	}
	
	public virtual void levelDone(){
        // The sounds and finish particle play on each call while the level is not marked done.
        if (!m_isLevelDone)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/magicfinish", 1, 0.5f);
            AudioManager.Instance.PlaySoundEffect("Sound/UI/heart", 1, 0.5f);
            GameObject finish = GameObject.Instantiate(Resources.Load<GameObject>("Particle/particles_finishlevel"));
			finish.transform.SetParent(GameObject.Find("/Canvas").transform, false);
			finish.name = "particles_finishlevel";
        }
	}

    public void ToolsOnLevelDone() {
        foreach (BaseTool[] a in m_toolsList) {
            foreach (BaseTool t in a) {
                t.OnLevelDone();
            }
        }
    }

    protected virtual void onToolDone(string toolName)
    {
        // Duplicate reports return early, so with a total of 3, reports A, A, B, C give counts 1,
        // 1, 2, 3.
        if (isToolFinished(toolName))
        {
            return;
        }
        Debug.Log("toolDone-------------------->" + toolName);
        m_toolsFinishedDic[toolName] = true;
        m_toolsFinishedCount ++;
        // Exact equality makes LevelFinish fire once, on the report that reaches the total.
        if (m_toolsFinishedCount == m_toolsTotalCount)
        {
            Debug.Log("Finish");
            LevelFinish();
        }
    }

    protected virtual void LevelFinish()
    {

    }

    public bool isToolFinished(string toolName)
    {
        if (m_toolsFinishedDic.ContainsKey(toolName) && m_toolsFinishedDic[toolName])
        {
            return true;
        }
        return false;
    }

	public virtual void replay() {
        m_isLevelDone = false;
        // Clearing the dictionary lets previously finished tools count again; tool state itself is
        // not reset here.
        m_toolsFinishedDic.Clear();
        m_toolsFinishedCount = 0;
    }
}
