/*
 * Lays out stageNum cloned stage buttons along a Bezier curve and scrolls them as a carousel.
 * Stage i sits at curve percent firstPercent + i/6, and the stage at 0.5 is the selected one.
 * Drags move firstPercent directly, while a drag end or a click on a side stage starts an
 * MUITweenValue whose CurveValue Update copies into firstPercent while isDragEnd is set. A drag
 * end tweens to OnTweenFinish, which snaps to a stage; OnSpringFinish then fixes mIndex, reports
 * it through onUpdateLevel and refreshes the info panel in listGo. freezePercent, derived from the
 * player's title level, bounds how far the list may scroll, and tutorial steps 1 to 8 pin it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MUIBezierMenuList : BaseUIController
{
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    /// <summary>
    /// Tween length for normal scrolls; the boundary cases in the drag and snap handlers use 0.15 s
    /// instead.
    /// </summary>
    public float duration = 0.3f;
    public delegate void VoidDelegate(GameObject go);
    public delegate void LevelIndexDelegate(int level);
    /// <summary>
    /// Divisor for drag inertia: the scaled drag distance is divided by 100 * springAmount to get
    /// the extra curve percent travelled after release.
    /// </summary>
    public float springAmount = 2;
    /// <summary>
    /// How fast stages shrink with distance from the centre: at 0.5 + gapValue the scale is 1 -
    /// 0.1667 * 1.2 = 0.8.
    /// </summary>
    public float scaleValue = 1.2f;
    /// <summary>
    /// Narrows the highlight on Btn2: with 10, the highlight is gone once a stage is 0.1 or more
    /// from the centre.
    /// </summary>
    public float lightBlueFactor = 10f;
    /// <summary>
    /// Info panel for the centred stage, holding the lock text, the score frame and the rank title;
    /// it is placed at curve point 0.5.
    /// </summary>
    public GameObject listGo;
    /// <summary>
    /// Number of stage clones built in Start; their labels and names are numbered from 1.
    /// </summary>
    public int stageNum;

    public MUIBezierMenuList.VoidDelegate onMenuClick;
    public MUIBezierMenuList.LevelIndexDelegate onUpdateLevel;

    private MUIBezierValue mBezierValue;
    private List<GameObject> listGos = new List<GameObject>();
    private float firstPercent;
    private float freezePercent;
    private bool isCanClick = true;
    /// <summary>
    /// Curve spacing between neighbouring stages. 0.5 is exactly three gaps, so snapping
    /// firstPercent to a multiple of gapValue puts a stage at the centre.
    /// </summary>
    private float gapValue = 1f / 6f;
    /// <summary>
    /// Index of the stage at the centre, always recomputed as round((0.5 - firstPercent) /
    /// gapValue).
    /// </summary>
    private int mIndex = 2;
    /// <summary>
    /// Drag distance accumulated over one gesture, turned into inertia on release and reset to 0
    /// afterwards.
    /// </summary>
    private float mDelta;
    /// <summary>
    /// While true, UpdateMenuList follows the running tween instead of the drag-driven
    /// firstPercent.
    /// </summary>
    private bool isDragEnd = false;
    private int mFreezeIndex;
    /// <summary>
    /// True from the first drag event of a gesture until OnMenuDragEnd runs, so the drag end logic
    /// runs once per gesture.
    /// </summary>
    private bool isDragSector = false;
    private bool isResetListGo = false;
    private bool isPlaySound = false;
    /// <summary>
    /// Time of the first drag event of the current gesture, used to pick how much inertia survives
    /// the release.
    /// </summary>
    private float dragDelay = 0;
    private MUITweenValue tween;
    private UILabel doneLabel;
    private UILabel needLabel;
    private UILabel scoreLabel;
    private UILabel titleLabel;
    private bool isTeach = false;
    /// <summary>
    /// Clones the template child once per stage, wiring each clone's click and drag events here,
    /// then destroys the template so only the clones stay. The start level picks the centred stage:
    /// level 3 gives firstPercent = 0.5 - 2/6 ≈ 0.1667 and mIndex = 2, while level 0 centres stage
    /// 0. Tutorial settings are applied last and override firstPercent and mIndex after the panel
    /// is filled.
    /// </summary>
    void Start()
    {
        mBezierValue = gameObject.GetComponent<MUIBezierValue>();
        if (GameInfo.GetCurrentLevel() == 0)
        {
            firstPercent = gapValue * 3;
        }
        else
        {
            firstPercent = 0.5f - (GameInfo.GetCurrentLevel() - 1) * gapValue;
        }

        mIndex = Mathf.RoundToInt((0.5f - firstPercent) / gapValue);
        // Must run before UpdateLevelInfo and the lock check below, which read mFreezeIndex.
        UpdateFreezePercent();


        GameObject template = transform.GetChild(0).gameObject;
        for (int i = 0; i < stageNum; i++)
        {

            GameObject newGo = (GameObject)GameObject.Instantiate(template); 
            newGo.transform.parent = transform;
            foreach (UILabel label in newGo.GetComponentsInChildren<UILabel>())
            {
                label.text = (i + 1) + "";
            }
            newGo.name = "stage" + (i + 1);
            newGo.GetComponent<UIEventListener>().onClick =
               new UIEventListener.VoidDelegate(OnMenuClick);
            newGo.GetComponent<UIEventListener>().onDrag =
                new UIEventListener.VectorDelegate(OnMenuDrag);
            newGo.GetComponent<UIEventListener>().onDragStart =
                new UIEventListener.VoidDelegate(OnMenuDragStart);
            newGo.GetComponent<UIEventListener>().onDragEnd =
                new UIEventListener.VoidDelegate(OnMenuDragEnd);

            listGos.Add(newGo);
        }
        GameObject.DestroyImmediate(template);

        doneLabel = this.listGo.transform.FindChild("Content").FindChild("Label").GetComponent<UILabel>();
        needLabel = this.listGo.transform.FindChild("Content").FindChild("NeedLevel").GetComponent<UILabel>();
        scoreLabel = this.listGo.transform.FindChild("Content").FindChild("frame").FindChild("Label").GetComponent<UILabel>();
        titleLabel = this.listGo.transform.FindChild("Content").FindChild("frame").FindChild("StageRank").GetComponent<UILabel>();

        doneLabel.text = DialogueManager.GetInstance().getDialogue(28, DialogueManager.DialogueType.ID).content;
        listGo.SetActive(false);


        UpdateLevelInfo();

        if (mFreezeIndex == mIndex)
        {
            ShowStageImg();
        }

        // The flag is only read here, so IsResetListGo has an effect only if it is called before
        // Start.
        if (isResetListGo)
        {
            ResetListGoPos();
        }

        // The container gets the drag handlers too, so dragging between buttons also scrolls the
        // list.
        gameObject.GetComponent<UIEventListener>().onDrag =
            new UIEventListener.VectorDelegate(OnMenuDrag);
        gameObject.GetComponent<UIEventListener>().onDragStart =
            new UIEventListener.VoidDelegate(OnMenuDragStart);
        gameObject.GetComponent<UIEventListener>().onDragEnd =
            new UIEventListener.VoidDelegate(OnMenuDragEnd);


        // In tutorial steps 1 to 8 drags and side clicks are ignored; steps 5 to 7 also block
        // clicks until OnMenuClick sees step 8.
        if (GameInfo.GetTeachStep() <= 8 && GameInfo.GetTeachStep() > 0)
        {
            firstPercent = 0.5f;
            isTeach = true;
            mIndex = 0;

            if (GameInfo.GetTeachStep() == 3)
            {
                mIndex = 1;
                firstPercent = 0.5f - gapValue;
            }
            else if (GameInfo.GetTeachStep() == 4)
            {
                mIndex = 2;
                firstPercent = 0.5f - mIndex * gapValue;
            }
            else if (GameInfo.GetTeachStep() >= 5 && GameInfo.GetTeachStep() <= 8)
            {
                mIndex = 3;
                firstPercent = 0.5f - mIndex * gapValue;
                this.isCanClick = false;
            }
        }
    }

    public void IsResetListGo()
    {
        isResetListGo = true;
    }

    public void ResetListGoPos()
    {
        listGo.SetActive(true);
        listGo.transform.position = mBezierValue.GetBezierValue(0.5f);
    }



    /// <summary>
    /// Sets mFreezeIndex to the title's Level, or 0 if Level is not positive, and sets
    /// freezePercent just below the firstPercent that centres that stage. For example, Level 2
    /// gives 0.5 - 2/6 - 0.01 ≈ 0.1567, so stage 2 can still reach the centre but stage 3 cannot.
    /// </summary>
    public void UpdateFreezePercent()
    {
        PlayerTitleInfo currentPlayerTitleInfo = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo(GameInfo.GetTitleLevel(),
              PlayerTitleInfoManager.PlayerTitleInfoType.ID);
        
        int gapStep = 0;
        for (; gapStep < currentPlayerTitleInfo.Level; gapStep++) { }
        mFreezeIndex = gapStep;
        // With no stage locked, the bound below is the last stage.
        if (gapStep >= stageNum)
            gapStep = stageNum - 1;
        freezePercent = 0.5f - gapStep * gapValue - 0.01f;
    }


    /// <summary>
    /// Shows the unlock requirement or the score for the centred stage. A stage is locked when
    /// mIndex is at least the current title's Level. The loop then walks title ids up from 1 until
    /// it finds one whose Level exceeds mIndex, and shows that title's name as the requirement.
    /// Scores are looked up by 1-based stage number.
    /// </summary>
    void UpdateLevelInfo()
    {
        PlayerTitleInfo currentPlayerTitleInfo = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo(GameInfo.GetTitleLevel(),
            PlayerTitleInfoManager.PlayerTitleInfoType.ID);

        if (mIndex >= currentPlayerTitleInfo.Level)
        {
            int start = 1;
            PlayerTitleInfo playerTitleInfo = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo(start,
                PlayerTitleInfoManager.PlayerTitleInfoType.ID);
            for (int i = mIndex; i >= playerTitleInfo.Level; )
            {
                start++;
                playerTitleInfo = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo(start,
                    PlayerTitleInfoManager.PlayerTitleInfoType.ID);
            }
            needLabel.text = playerTitleInfo.Name;
            this.doneLabel.gameObject.SetActive(true);
            this.needLabel.gameObject.SetActive(true);
            this.listGo.transform.FindChild("Content").FindChild("frame").gameObject.SetActive(false);
        }
        else
        {
            this.doneLabel.gameObject.SetActive(false);
            this.needLabel.gameObject.SetActive(false);
            this.listGo.transform.FindChild("Content").FindChild("frame").gameObject.SetActive(true);
        }

        if (GameInfo.GetGameScore(mIndex + 1) != 0)
        {
            titleLabel.text = DialogueManager.GetInstance().getDialogue(20, DialogueManager.DialogueType.ID).content;
            this.titleLabel.transform.localPosition = new Vector3(53, 42.3f, 0f);
            scoreLabel.gameObject.SetActive(true);
            scoreLabel.text = GameInfo.GetGameScore(mIndex + 1) + "";
        }
        else
        {
            titleLabel.text = DialogueManager.GetInstance().getDialogue(21, DialogueManager.DialogueType.ID).content;
            scoreLabel.gameObject.SetActive(false);
            this.titleLabel.transform.localPosition = new Vector3(70, 15f, 0f);
        }
    }


    /// <summary>
    /// A click on the centred stage is forwarded to onMenuClick. Any other stage is scrolled to the
    /// centre with endPercent = 0.5 - i * gapValue, unless that would pass freezePercent, in which
    /// case the click is dropped and clicking is re-enabled.
    /// </summary>
    private void OnMenuClick(GameObject go)
    {
        if (GameInfo.GetTeachStep() == 8)
        {
            this.isCanClick = true;
        }
        if (isCanClick && listGos[mIndex].Equals(go) && onMenuClick != null)
        {
            onMenuClick(go);
            return;
        }
        if (isCanClick)
        {
            if (isTeach)
                return;
            float endPercent = 0f;
            this.isCanClick = false;
            for (int i = 0; i < listGos.Count; i++)
            {
                if (go.Equals(listGos[i]))
                {
                    endPercent = 0.5f - i * gapValue;
                }
            }

            if (endPercent < freezePercent)
            {
                this.isCanClick = true;
                return;
            }
            this.isDragEnd = true;
            HideStageImg();
            PlayTweenGroup(listGo, 9);

            tween = MUITweenValue.Begin(gameObject, duration, endPercent);
            tween.startValue = firstPercent;
            // int.MaxValue marks the tween as having produced no value yet; UpdateMenuList skips
            // adopting it until it changes.
            tween.CurveValue = int.MaxValue;
            tween.animationCurve = animationCurve;
            tween.Play();
            // Added as one-shot, so the callback fires only for this tween's finish.
            EventDelegate.Add(tween.onFinished, new EventDelegate.Callback(this.OnSpringFinish), true);
        }
    }

    private void OnMenuDragStart(GameObject go)
    {
        if (isTeach)
            return;
        HideStageImg();
        this.isPlaySound = true;
    }

    /// <summary>
    /// Removing the pending finish callbacks lets a new drag interrupt a running tween without a
    /// later snap. Positive delta.y lowers firstPercent by delta.y / 1000 (50 units gives 0.05),
    /// moving later stages toward the centre. This only happens while firstPercent is above
    /// freezePercent; otherwise mDelta is cleared and the movement is ignored.
    /// </summary>
    private void OnMenuDrag(GameObject go, Vector2 delta)
    {
        if (isTeach)
            return;
        if (tween)
        {
            EventDelegate.Remove(tween.onFinished, new EventDelegate.Callback(this.OnTweenFinish));
            EventDelegate.Remove(tween.onFinished, new EventDelegate.Callback(this.OnSpringFinish));
        }
        this.isCanClick = false;
        this.isDragEnd = false;
        if (this.isPlaySound)
        {
            if (delta.y < 0)
            {
                AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.dragDown);          
            }
            else
            {
                AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.dragUp);     
            }
            this.isPlaySound = false;
        }

        if (!this.isDragSector)
        {           
            dragDelay = Time.time;
            PlayTweenGroup(listGo, 9);
        }

        this.isDragSector = true;

        if (firstPercent > freezePercent)
        {
            mDelta += delta.y;
            firstPercent -= delta.y / 1000;
        }
        else
        {
            mDelta = 0f;
        }

        // Every drag event schedules this check, so a gesture whose drag end never arrives is
        // still closed about 0.4 s after a drag event.
        StartCoroutine(StopInvalidDrag());
    }

    IEnumerator StopInvalidDrag()
    {
        yield return new WaitForSeconds(0.4f);
        if (isDragSector)
        {
            this.OnMenuDragEnd(gameObject);
        }
    }

    /// <summary>
    /// Inertia depends on time since the gesture's first drag event: under 0.2 s keeps a third of
    /// mDelta, under 2 s a tenth, and otherwise none. For example, 60 units in 0.1 s gives 20 /
    /// (100 * 2) = 0.1 extra travel. Overshoots past either end are pulled back quickly. A target
    /// below freezePercent goes straight to the locked stage and OnSpringFinish, skipping the snap
    /// in OnTweenFinish.
    /// </summary>
    private void OnMenuDragEnd(GameObject go)
    {
        if (isTeach)
            return;
        if (!isDragSector)
            return;
        this.isDragEnd = true;
        this.isDragSector = false;

        if ((Time.time - dragDelay) < 0.2)
        {
            mDelta = mDelta / 3;
        }
        else if ((Time.time - dragDelay) < 2)
        {          
            mDelta = mDelta / 10;
        }
        else
        {
            mDelta = 0;
        }

     
        float change = mDelta / (100 * springAmount);

        float endPercent = firstPercent - change;

        int count = listGos.Count;

        float lastPercent = (count - 1) * gapValue + endPercent;
        float delTime = duration;
        if (endPercent > 1f)
        {
            endPercent = 0.9f;
            delTime = 0.15f;
        }
        else if (lastPercent < 0f)
        {
            endPercent = (1 - count) * gapValue + 0.1f;
            delTime = 0.15f;
        }

        bool isFreeze = false;
        if (endPercent < freezePercent)
        {
            // Adds back the 0.01 margin so the target is exactly the firstPercent that centres the
            // freeze stage.
            endPercent = freezePercent + 0.01f; 
            isFreeze = true;
        }

        mDelta = 0f;

        tween = MUITweenValue.Begin(gameObject, delTime, endPercent);
        tween.startValue = firstPercent;
        tween.CurveValue = int.MaxValue;
        tween.animationCurve = animationCurve;
        tween.Play();
        if (isFreeze)
        {            
            EventDelegate.Add(tween.onFinished, new EventDelegate.Callback(this.OnSpringFinish), true);
        }
        else
        {
            EventDelegate.Add(tween.onFinished, new EventDelegate.Callback(this.OnTweenFinish), true);
        }
    }

    /// <summary>
    /// Runs after the inertia tween, when UpdateMenuList has copied the tween value into
    /// firstPercent, and snaps to a stage. If the last stage is short of the centre, it is centred;
    /// if the first stage is past the centre, the first is centred. Otherwise firstPercent is
    /// truncated toward zero to a multiple of gapValue, since C# float % keeps the dividend's sign.
    /// For example, 0.4 - (0.4 % 0.1667) ≈ 0.3333 centres stage 1.
    /// </summary>
    private void OnTweenFinish()
    {

        float endPercent = 0f;

        int count = listGos.Count;
        float lastPercent = (count - 1) * gapValue + firstPercent;
        float delTime = duration;
        if (lastPercent < 0.5f)
        {
            endPercent = 0.5f - (count -1) * gapValue;
            delTime = 0.15f;
        }
        else if (firstPercent > 0.5f)
        {
            endPercent = 0.5f;
            delTime = 0.15f;
        }
        else
        {
            endPercent = firstPercent - (firstPercent % gapValue);
        }
        tween = MUITweenValue.Begin(gameObject, delTime, endPercent);
        tween.startValue = firstPercent;
        tween.CurveValue = int.MaxValue;
        tween.animationCurve = animationCurve;
        tween.Play();

        EventDelegate.Add(tween.onFinished, new EventDelegate.Callback(this.OnSpringFinish), true);
    }


    /// <summary>
    /// End point of every scroll: re-enables clicks, moves the panel back to the centre, recomputes
    /// mIndex from the settled firstPercent and notifies onUpdateLevel before refreshing the panel.
    /// </summary>
    private void OnSpringFinish()
    {
        isCanClick = true;
        // The tween's last value comes after UpdateMenuList has read this frame's, so it lands here.
        firstPercent = tween.CurveValue;
        this.isDragEnd = false;
        this.listGo.transform.position = mBezierValue.GetBezierValue(0.5f);
        PlayTweenGroup(listGo, 8);
        AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.dragStop);
        mIndex = Mathf.RoundToInt((0.5f - firstPercent) / gapValue);
        onUpdateLevel(mIndex);
        if (mFreezeIndex == mIndex)
        {
            ShowStageImg();
        }
        UpdateLevelInfo();
    }

    /// <summary>
    /// Shows or hides the child named "jinyong" on the stage at mIndex, so mIndex must be a valid
    /// index into listGos.
    /// </summary>
    private void ShowStageImg()
    {
        listGos[mIndex].transform.FindChild("jinyong").gameObject.SetActive(true);
    }

    private void HideStageImg()
    {
        listGos[mIndex].transform.FindChild("jinyong").gameObject.SetActive(false);
    }

    /// <summary>
    /// Wraps an out-of-range percent to the opposite end: above 1 + gapValue it becomes 0, and
    /// below -gapValue it becomes 1.
    /// </summary>
    private float ClampFirstPercent(float percent)
    {
        if (percent > 1f + gapValue)
        {
            percent = 0f;
        }
        else if (percent < -gapValue)
        {
            percent = 1f;
        }

        return percent;
    }

    /// <summary>
    /// Subtracts one full span of 1 + gapValue from a percent beyond that span; smaller values pass
    /// through unchanged.
    /// </summary>
    private float ClampMenuPercent(float percent)
    {
        if (percent > 1f + gapValue)
        {
            percent = percent - (1f + gapValue);
        }
        return percent;
    }

    /// <summary>
    /// Places each stage at firstPercent + i * gapValue on the curve and hides stages outside 0.1
    /// to 0.9. Scale, sprite alpha and the Btn/Btn2 blend fade with distance from 0.5. At 0.6667,
    /// alpha is 1 - 2 * 0.1667 ≈ 0.667 and blueFactor is 0, so Btn shows at 0.667 and Btn2 is
    /// hidden. At 0.5, Btn2 is fully shown and Btn is invisible.
    /// </summary>
    public void UpdateMenuList()
    {
        int count = listGos.Count;

        for (int i = 0; i < count; ++i)
        {
            GameObject stageGo = listGos[i];
            float percent = firstPercent + i * gapValue;

            if (this.isDragEnd)
            {
                // Re-read per stage but the same on every pass, so all stages move together with
                // the tween.
                if (tween.CurveValue != int.MaxValue)
                {
                    firstPercent = tween.CurveValue;
                    percent = firstPercent + i * gapValue;
                }            
            }

            stageGo.transform.position = mBezierValue.GetBezierValue(percent);
            if (percent > 0.9f || percent < 0.1f)
            {
                if (stageGo.activeSelf)
                {
                    stageGo.SetActive(false);
                }
            }
            else
            {
                if (!stageGo.activeSelf)
                {
                    stageGo.SetActive(true);
                }
                float scaleFactor = Mathf.Abs(percent - 0.5f) * scaleValue;
                float lerpFactor = Mathf.Lerp(1f, 0f, scaleFactor);
                stageGo.transform.localScale = new Vector3(lerpFactor, lerpFactor, lerpFactor);

                float alphaFactor = (1 - Mathf.Abs(percent - 0.5f) * 2f);
                UISprite[] childrenSprites = stageGo.GetComponentsInChildren<UISprite>();
                foreach (var child in childrenSprites)
                {
                    child.alpha = alphaFactor;
                }
                float blueFactor = Mathf.Clamp01(1 - Mathf.Abs(percent - 0.5f) * lightBlueFactor);
                UIWidget btnWidget = stageGo.transform.FindChild("Btn").GetComponent<UIWidget>();
                UIWidget btn2Widget = stageGo.transform.FindChild("Btn2").GetComponent<UIWidget>();

                // Set after the sprite loop, so if these widgets are among its sprites, these
                // values win.
                btnWidget.alpha = (1 - blueFactor) * alphaFactor;
                btn2Widget.alpha = blueFactor;
            }
        }
    }

    /// <summary>
    /// Repositions the list every frame, which is how both drags and tweens become visible.
    /// </summary>
    private void Update()
    {    
        UpdateMenuList();
    }
}
