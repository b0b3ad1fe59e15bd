/*
 * Keeps per-stage clear flags in an array indexed by stage number, with slot 0 unused. The flags
 * are mirrored in PlayerPrefs under Stage_<n>_IsClear, alongside a static LastStageIndex. Reset
 * sizes the array, then either seeds every stage as uncleared on first run, when the
 * IsStageDataExist key is absent, or reloads the saved flags. CanMoveNext and CanMovePrev read
 * those flags to allow navigation.
 */
using UnityEngine;



public class LHStageManager : MonoBehaviour 
{
    public LHStageInfo[] StageInfoAll;

    public static int LastStageIndex;


    public void Reset(int stageIndexMax)
    {
        // The size is max+1 so the index equals the stage number: with 20 stages, slots 1..20 are
        // used.
        StageInfoAll = new LHStageInfo[stageIndexMax + 1];

        if (false == PlayerPrefs.HasKey("IsStageDataExist"))
        {
            InitializeOneTime(stageIndexMax);
        }
        else
        {
            LoadStageInfoAll(stageIndexMax);  
        }
    }
    public void InitializeOneTime(int stageIndexMax)
    {
        PlayerPrefs.SetInt("IsStageDataExist", 1);

        for (int i = 1; i <= stageIndexMax; i++)
        {
            LHStageInfo tmpStageInfo    = new LHStageInfo();
               tmpStageInfo.Index       = i;
               tmpStageInfo.IsClear     = false;

            StageInfoAll[i]             = tmpStageInfo;
                    // Each stage is written and flushed in turn, and last stage is set to 1.
                    SaveStageInfo(tmpStageInfo);
        }

        SaveLastStageIndex(1);
        PlayerPrefs.Save();            
    }
    public void LoadStageInfoAll(int stageIndexMax)
    {
        for (int i = 1; i <= stageIndexMax; i++)
        {
            string stageNumber      = "Stage_" + i.ToString();
            StageInfoAll[i].Index   = i;
            // A missing key defaults to 0, so an unsaved stage reads as not cleared.
            StageInfoAll[i].IsClear = (1 == PlayerPrefs.GetInt(stageNumber + "_IsClear", 0))? true : false;
        }

        LastStageIndex = PlayerPrefs.GetInt("LastStageIndex", 1);
    }
    public void SetAndSaveStageInfo(LHStageInfo stageInfo)     
    {
        if(StageInfoAll.Length < stageInfo.Index) 
        {
            Debug.LogError("Wrong stage number : " + stageInfo.Index); 
            return; 
        }
        
        StageInfoAll[stageInfo.Index] = stageInfo;
                    SaveStageInfo(stageInfo);
    }
    void SaveStageInfo(LHStageInfo stageInfo)
    {
        string stageNumber      = "Stage_" + stageInfo.Index;

        PlayerPrefs.SetInt(stageNumber + "_IsClear", (stageInfo.IsClear)? 1 : 0);
        // Save flushes to disk on every write, so progress survives a crash right after a clear.
        PlayerPrefs.Save();
    }
    public void SaveLastStageIndex(int index)
    {
        LastStageIndex = index;
        PlayerPrefs.SetInt("LastStageIndex", index);
        PlayerPrefs.Save();
    }
    public void DumpStageInfoAll()
    {
        Debug.Log("LastStageIndex : " + LastStageIndex);

        for (int i = 1; i < StageInfoAll.Length; i++)
        {
            Debug.Log("Stage_" + i + " - IsClear : " + StageInfoAll[i].IsClear);
        }

        LastStageIndex = PlayerPrefs.GetInt("LastStageIndex", 1);
    }
    //--------------------------------------------------------
    public bool CanMoveNext(int nowStageIndex)
    {
        // Valid indices are 1..Length-1; anything else logs an error and denies the move.
        if((StageInfoAll.Length - 1) < nowStageIndex || nowStageIndex <= 0)
        {
            Debug.LogError("nowStageIndex is wrong\n");
            return false;
        }

        return StageInfoAll[nowStageIndex].IsClear;
    }
    public bool CanMovePrev(int nowStageIndex)
    {
        if ((StageInfoAll.Length - 1) < nowStageIndex || nowStageIndex <= 0)
        {
            Debug.LogError("nowStageIndex is wrong\n");
            return false;
        }

        int prevStageIndex = 0;

        // The stage before stage 1 is the last stage, matching GoToPrevStage's wrap: with 20
        // stages, stage 1 checks stage 20.
        if(1 == nowStageIndex)
        {
            prevStageIndex = StageInfoAll.Length - 1;
        }
        else
        {
            prevStageIndex = nowStageIndex - 1;
        }

        return StageInfoAll[prevStageIndex].IsClear;
    }
    public void GameClearAllDebug(int stageIndexMax)
    {
        // Same as InitializeOneTime but marks every stage cleared, which unlocks all navigation
        // arrows.
        PlayerPrefs.SetInt("IsStageDataExist", 1);

        for (int i = 1; i <= stageIndexMax; i++)
        {
            LHStageInfo tmpStageInfo    = new LHStageInfo();
               tmpStageInfo.Index       = i;
               tmpStageInfo.IsClear     = true;

            StageInfoAll[i]             = tmpStageInfo;
                    SaveStageInfo(tmpStageInfo);
        }

        SaveLastStageIndex(1);
        PlayerPrefs.Save();  
    }
}
