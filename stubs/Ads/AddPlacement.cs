// Stand-in for the publisher's ad placements (AddPlacement) and rewarded-video waterfall
// (WaterFallModel): a request is logged; no ad is shown and no reward is given.
using UnityEngine;

public class AddPlacement
{
    private static readonly AddPlacement s_instance = new AddPlacement();

    public static AddPlacement Instance { get { return s_instance; } }

    public void ContentRequest(string placement) { Debug.Log("AddPlacement: no ad for '" + placement + "'"); }
}

public class WaterFallModel
{
    private static readonly WaterFallModel s_instance = new WaterFallModel();

    public static WaterFallModel Instance { get { return s_instance; } }

    public void OnShowReward(string placement) { Debug.Log("WaterFallModel: no rewarded video for '" + placement + "'"); }
}
