/*
 * Adds LevelRankListViewLogic at Start and holds one ranked player's data, rank objects and a
 * number, an avatar, name and score labels, and a background.
 */
using UnityEngine;
using ABM;

public class LevelRankListView : Norvotor.View
{
    public int rank;
    public RankItemConfig player;
    public GameObject[] rankLevels;
    public GameObject rankPanel;
    public UILabel rankNumber;
    public UISprite avatar;

    public UILabel nameLabel;
    public UILabel score;
    public UISprite bg;

    // Use this for initialization
    void Start()
    {
        var logicType = AssetBundleBoot.mainAssembly.GetType("LevelRankListViewLogic");
        gameObject.AddComponent(logicType);
    }
}
