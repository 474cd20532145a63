/*
 * Root of a level's stages. Init collects the StageMaster children and subscribes to each one's
 * OnComplete. InitStages initialises and hides every stage, then shows the first. Each completion
 * advances CurrentStageIndex, raises the holder by StageOffset and shows the next stage, until the
 * last completion raises OnLevelComplete. It also sums block counts across stages for progress and
 * passes the rotation freeze flag on to the InputController. Init must come before InitStages and
 * before any of the totals are read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

 public class Holder : MonoBehaviour {
    public event Action OnLevelComplete;

    private InputController _controller;

    public float StageOffset = 0.83f;
    [HideInInspector]
    public List<StageMaster> Stages;

    public bool FreezeRotate {
        // Needs an InputController in the scene; Awake looks it up.
        get { return _controller.Freeze; }
        set { _controller.Freeze = value; }
    }

    public int CurrentStageIndex { get; private set; }
    public int StageCount { get; private set; }

    public int LeftAllBlock {
        get {
            int count = 0;
            foreach (var stage in Stages) {
                count += stage.Left;
            }

            return count;
        }
    }

    private int DestroyedBlockCount {
        get {
            int count = 0;
            foreach (var stage in Stages) {
                count += stage.DestroyedBlockCount;
            }

            return count;
        }
    }

    private int BlockCount {
        get {
            int count = 0;
            foreach (var stage in Stages) {
                count += stage.Blocks.Count;
            }

            return count;
        }
    }

    public StageMaster CurrentStage {
        get {
            if (Stages == null || Stages.Count == 0) {
                return null;
            }

            // Returns null until Init has found at least one stage.
            return Stages[CurrentStageIndex];
        }
    }

    public int Progress {
        get {
            // Truncated percentage of broken blocks. For example, 37 of 120 gives 0.3083 × 10000 /
            // 100 = 30.83, which becomes 30.
            return (int)((float)DestroyedBlockCount / BlockCount * 10000f / 100f);
        }
    }

    private void Awake() {
        _controller = FindObjectOfType<InputController>();
    }

    public void Init() {
        Stages = new List<StageMaster>(GetComponentsInChildren<StageMaster>());
        StageCount = Stages.Count;
        Subscribe();
    }

    public void InitStages() {
        foreach (var stage in Stages) {
            stage.Init();
        }

        foreach (var stage in Stages) {
            stage.Hide();
        }

        // CurrentStageIndex starts at 0, so this shows the first stage.
        CurrentStage.Show();
    }

    public void ChangePlatformColor(Color color) {
        foreach (var stage in Stages) {
            foreach (var block in stage.Blocks) {
                block.Color = color;
            }
        }
    }

    public void Revive() {
        // Negates each Euler angle of the current stage's local rotation. For example, a stage at
        // (0, 90, 0) turns the holder to (0, -90, 0).
        transform.localRotation = Quaternion.Euler(CurrentStage.transform.localRotation.eulerAngles.x * -1, CurrentStage.transform.localRotation.eulerAngles.y * -1, CurrentStage.transform.localRotation.eulerAngles.z * -1);
    }
    private void Subscribe() {
        foreach (var stage in Stages) {
            stage.OnComplete += OnStageComplete;
        }
    }

    private void OnStageComplete() {
        // The index advances before the check, so after the last of StageCount stages it equals
        // StageCount and the level completes.
        CurrentStageIndex++;

        if (CurrentStageIndex >= StageCount) {
            LevelComplete();
        } else {
            // Lifts the holder by StageOffset (0.83 by default) over 0.5 seconds while the next
            // stage appears.
            iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y + StageOffset, "easeType", iTween.EaseType.easeOutSine, "time", 0.5f));
            CurrentStage.Show();
            Debug.Log("Complete stage");
        }
    }

    private void LevelComplete() {
        if (OnLevelComplete != null) {
            OnLevelComplete();
        }
        AudioController.Instance.PlayOnes(AudioController.Instance.ClipWin);
        Debug.Log("Complete level");
    }
}
