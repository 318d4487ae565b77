/*
 * Holds the level screen's inspector references (backgrounds, target and fruit boxes, NPCs,
 * animals, step and time icons, score and level labels, stars, progress bar, countdown sounds) and
 * its runtime state, and at Start adds LevelViewLogic from AssetBundleBoot.mainAssembly. The
 * HideInInspector fields are public runtime values such as board init status, small star count,
 * continue count, enter event id and score target.
 */
using System.Collections.Generic;
using ABM;
using Zi;
using UnityEngine;


public class LevelView : View
{
    public GameObject[] bgTypes;

    public int levelId = 1;
    public bool showLoading = true;

    public GameObject targetBoxsParent;
    public GameObject[] targetBoxes;

	public GameObject[] targetPictures;

    public UILabel[] targetLabels;

    public GameObject[] targetLabelsCompleted;

    public GameObject fruitBoxsParent;

    public GameObject[] fruitBoxs;

    public GameObject[] fruitPictures;

    public UILabel[] fruitLabels;

    public GameObject[] fruitLabelsCompleted;

    public GameObject[] collectPools;

    public GameObject clip;

    public GameObject tile;

    public GameObject centerPos;

    /// <summary>
    /// NPC, monkeyNPC, bearNpc and chefNpc are separate GameObject slots, each filled in the
    /// inspector.
    /// </summary>
    public GameObject NPC;

    public GameObject monkeyNPC;

	public GameObject bearNpc;

	public GameObject chefNpc;

    public GameObject[] animalParent;

    public GameObject[] animals;

    //哨子
    public GameObject bell;

    public GameObject stepIcon;

    public GameObject timeIcon;

    public GameObject stepLabel;

    public UILabel scoreLabel;

    public UILabel levelLabel;

    public GameObject progressBarController;

    public GameObject progress;

    public GameObject[] stars;

    public GameObject[] starsCenter;

    public float[] starsPercent;

    public GameObject collectStore;

    public float starsRotateA = 1800f;
    public float starsRotateMaxV = 900f;
    public float starsRotateMaxVDuration = 0.5f;

    public bool isActivityLevel;

    public GameBoardView boardView;
	
	/// <summary>
	/// Runtime flag hidden from the inspector; a bool field starts false until code sets it.
	/// </summary>
	[HideInInspector]
	public bool boardInitFinish;
	
	public bool updatePercent;

    public float targetWaitShakeDuration;

    [HideInInspector]
    public int smallStarCount;

    [HideInInspector]
    public bool showedTargetAmounts;

    [HideInInspector]
    public bool targetAmountsChange;

    [HideInInspector]
    public int continueTimes;

    [HideInInspector]
    // 进入关卡事件
    public string enterEventId;

    [HideInInspector]
    public int scoreTarget;

    public float targetKeepTime = 3f;
    public float percentIncreaseSpeed = 0.8f;

    /// <summary>
    /// Both callback lists are created empty, so code can add EventDelegate entries without a null
    /// check.
    /// </summary>
    [HideInInspector]
    public List<EventDelegate> willHide = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> didShow = new List<EventDelegate>();

    /// <summary>
    /// Typed references to two visual middlewares, held in addition to the board's own middleware
    /// arrays.
    /// </summary>
    public CameraMoveVisualMiddleware cameraMoveVisual;
    public LevelGuideVisualMiddleware levelGuideVisual;

    // 动物角色属性
    public Dictionary<string, int> animalOwnColor = new Dictionary<string, int>();

    // 使用道具
    [HideInInspector]
    public List<int> startItemIds = new List<int>();

    public GameObject timeModalCountdown;
    public AudioClip oneSound;
    public AudioClip twoSound;
    public AudioClip threeSound;

    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelViewLogic");
        gameObject.AddComponent(logicType);
    }
}
