/*
 * Runs the conversation window for one person. It fills the header and three stat bars, replays up
 * to the last 50 history entries as stacked chat bubbles, then either appends a new event or
 * resumes the one still waiting for an answer. Bubbles are laid out top-down using DialogHeight as
 * a running cursor, and each bubble's position is stored in DialogPosList so it can be restored
 * after the container is resized. OnAns records the choice, applies stat and project changes, may
 * start a callback method of this class by name (its argument passed through CallBackParaTemp),
 * saves, and fetches the next event after a random 0.8–1.5 second delay. CurrWorldEvent is
 * overwritten by each event fetch and by each ShowOneDialog that gets past its early returns, so
 * ShowAns and OnAns act on whichever event was set last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PersonDialogueControl : MonoBehaviour
{
    /// <summary>
    /// Game state that EnterAnim pushes onto GameManage and DestroyThis removes; both calls use
    /// this same value.
    /// </summary>
    GameManage.GameState currGameState = GameManage.GameState.Report;
    /// <summary>
    /// Person on display; answers edit its Data and EventHisList, and SavePersonData passes it back
    /// to PersonModel.
    /// </summary>
    PersonModel.PersonSt CurrPerson = new PersonModel.PersonSt();
    /// <summary>
    /// History entry that is waiting for an answer or was just answered; set by the event fetchers,
    /// by ShowOneDialog for unanswered entries, and by OnAns.
    /// </summary>
    PersonModel.EventHisSt CurrEvent = new PersonModel.EventHisSt();
    WorldEventsModel.WorldEventsSt CurrWorldEvent = new WorldEventsModel.WorldEventsSt();
    GameManage.GameState lastGameState;
    public GameObject PersonDialogPre;
    public GameObject BossDialogPre;
    public GameObject NoNewDialogPre;

    RoleModel.ImageGroup PersonImage;
    RoleModel.ImageGroup BossImage;
    /// <summary>
    /// Argument for a callback started by name through Invoke, which cannot pass arguments itself;
    /// ChangePersonState and addEmploy read it.
    /// </summary>
    string CallBackParaTemp;


    /// <summary>
    /// Total height of the bubbles placed so far; each new bubble goes at y = -DialogHeight -
    /// offset. Only ShowPersonDialog resets it to zero.
    /// </summary>
    float DialogHeight;
    float offset = 20;
    /// <summary>
    /// Font size and text width that CountTextRow uses: 260 / 20 gives 13 characters per row.
    /// </summary>
    int WordSize = 20;
    float Width = 260;

    /// <summary>
    /// Pairs a placed bubble with the local position it was given, so SetDialoguePanelSize can move
    /// it back after a resize.
    /// </summary>
    struct DialogPos
    {
        public RectTransform RT;
        public Vector3 Pos;
    }
    List<DialogPos> DialogPosList = new List<DialogPos>();

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Entry point: registers the game state and the person's name, builds the whole dialogue, then
    /// plays the enter animation.
    /// </summary>
    public void EnterAnim(PersonModel.PersonSt Person)
    {
        GameManage.instance.AddGameState(currGameState);
        BossModel.instance.AddRoleName(Person.name);
        InitData(Person);
        GetComponent<Animation>().Play("UIEnterAnim");
    }

    public void InitData(PersonModel.PersonSt Person)
    {
        CurrPerson = new PersonModel.PersonSt();
        CurrPerson = Person;
        // Portraits are looked up once here and reused for every person bubble and boss bubble
        // built later.
        PersonImage = RoleModel.instance.GetNature(Person.image);
        BossImage = BossModel.instance.GetBossImage();

        GameObject.Find("Canvas/Gen/PersonDialog/back/RoleName").GetComponent<Text>().text = Person.name;
        GameObject.Find("Canvas/Gen/PersonDialog/back/RoleTitle").GetComponent<Text>().text = Person.roleTitle;
        ShowPersonData(Person.Data);

        // History is replayed before any new event is chosen, so old bubbles sit above the new one
        // and DialogHeight already counts them.
        ShowPersonDialog(Person.EventHisList);

        // Decides how to continue. With no history, or when the last entry is answered, a fresh
        // event is added and shown. A pending entry with a negative index is replaced when a real
        // event is available. Any other pending entry was already shown with its buttons during
        // the replay.
        if (Person.EventHisList.Count == 0)        //零事情
        {
            GetNewEvent();
            ShowOneDialog(CurrEvent);
        }
        else if (Person.EventHisList[Person.EventHisList.Count - 1].Answer != 0)       //上个回答过了
        {
            GetNewEvent();
            ShowOneDialog(CurrEvent);
        }
        else if (Person.EventHisList[Person.EventHisList.Count - 1].EventIndex < 0)    //上个是装逼开始
        {
            WorldEventsModel.WorldEventsSt WorldEvent = WorldEventsModel.instance.GetWorldEvent(CurrPerson);
            // The placeholder is swapped out only when a positive index comes back; otherwise the
            // entry stays pending and nothing new is shown.
            if (WorldEvent.index > 0)
            {
                Person.EventHisList.RemoveAt(Person.EventHisList.Count - 1);       //删掉上一个轮空的Empty

                CurrWorldEvent = WorldEvent;
                PersonModel.EventHisSt TempCurrEvent = new PersonModel.EventHisSt();
                TempCurrEvent.Answer = 0;
                TempCurrEvent.EventIndex = WorldEvent.index;
                TempCurrEvent.WorldTime = GameManage.instance.GetWorldTime();
                CurrEvent = TempCurrEvent;
                CurrPerson.EventHisList.Add(CurrEvent);

                ShowOneDialog(CurrEvent);
                
            }
        }
    }

    /// <summary>
    /// Asks WorldEventsModel for an event that suits CurrPerson and appends an unanswered entry
    /// (Answer 0) stamped with the world time. The caller must then display it.
    /// </summary>
    public void GetNewEvent()             //增加新时间
    {
        WorldEventsModel.WorldEventsSt WorldEvent = WorldEventsModel.instance.GetWorldEvent(CurrPerson);
        CurrWorldEvent = WorldEvent;
        PersonModel.EventHisSt TempCurrEvent = new PersonModel.EventHisSt();
        TempCurrEvent.Answer = 0;
        TempCurrEvent.EventIndex = WorldEvent.index;
        TempCurrEvent.WorldTime = GameManage.instance.GetWorldTime();
        CurrEvent = TempCurrEvent;
        CurrPerson.EventHisList.Add(CurrEvent);
    }

    /// <summary>
    /// Same as GetNewEvent, but always uses the event at index -1. InitData treats a pending entry
    /// with a negative index as a placeholder it may replace.
    /// </summary>
    public void GetEmptyEvent()             //增加空事情
    {
        WorldEventsModel.WorldEventsSt EmptyEvent = WorldEventsModel.instance.GetEventByIndex(-1);
        CurrWorldEvent = EmptyEvent;
        PersonModel.EventHisSt TempCurrEvent = new PersonModel.EventHisSt();
        TempCurrEvent.Answer = 0;
        TempCurrEvent.EventIndex = EmptyEvent.index;
        TempCurrEvent.WorldTime = GameManage.instance.GetWorldTime();
        CurrEvent = TempCurrEvent;
        CurrPerson.EventHisList.Add(CurrEvent);
    }

    /// <summary>
    /// Bar width is the value's share of its maximum times 80, so a value at half its maximum gives
    /// a 40-wide bar. Data[1] is morale and Data[2] is favor, matching the clamps in
    /// ChangePersonData.
    /// </summary>
    public void ShowPersonData(float[] Data)
    {
        float BarWidth = 80;
        GameObject.Find("Canvas/Gen/PersonDialog/back/Capa/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Data[0] / PersonModel.instance.CapaMax * BarWidth, 7.4f);
        GameObject.Find("Canvas/Gen/PersonDialog/back/Favor/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Data[2] / PersonModel.instance.FavorMax * BarWidth, 7.4f);
        GameObject.Find("Canvas/Gen/PersonDialog/back/Morale/BarPanel/BarMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Data[1] / PersonModel.instance.MoraleMax * BarWidth, 7.4f);
    }

    /// <summary>
    /// Only the newest 50 entries are drawn: with 70 entries, Index becomes 20 and entries 20 to 69
    /// are shown.
    /// </summary>
    public void ShowPersonDialog(List<PersonModel.EventHisSt> EventHisList)
    {
        DialogHeight = 0;
        int Count = EventHisList.Count;
        int Index = 0;

        if (Count > 50)
        {
            Index = Count - 50;
        }

        for (int i = Index; i < Count; i++)
        {
            ShowOneDialog(EventHisList[i]);
        }
    }

    /// <summary>
    /// Builds one event bubble, plus the boss reply if the entry is answered, or shows the answer
    /// buttons if it is not. Index 0 entries and answered entries above 50000 are skipped
    /// completely.
    /// </summary>
    public void ShowOneDialog(PersonModel.EventHisSt EventHis)
    {
        if (EventHis.EventIndex == 0) { return; }             //轮空事件就应该不弹出来了

        if (EventHis.EventIndex > 50000 && EventHis.Answer != 0){ return; }             //旧的下级吹牛，已回答，弹出

        // standardEvent prepares the event text for this person's name. The result becomes
        // CurrWorldEvent, which ShowAns reads straight after.
        WorldEventsModel.WorldEventsSt WorldEvent = WorldEventsModel.instance.standardEvent(WorldEventsModel.instance.GetEventByIndex(EventHis.EventIndex), CurrPerson.name);
        CurrWorldEvent = WorldEvent;
        // Only a positive index with non-empty text gets a person bubble. Everything else,
        // including the index -1 placeholder, gets a NoNewDialog marker.
        if (EventHis.EventIndex > 0 && WorldEvent.Dialog != string.Empty)      //事件
        {
            GameObject PDialogue = Instantiate(PersonDialogPre, Vector2.zero, Quaternion.identity);
            PDialogue.transform.SetParent(GameObject.Find("Canvas/Gen/PersonDialog/back/DialoguePanel/mask/DialoguePanel").transform, false);
            PDialogue.name = "Dialogue";
            PDialogue.transform.SetAsLastSibling();

            // Example: with DialogHeight 116 the bubble goes at (-12, -136).
            PDialogue.GetComponent<RectTransform>().localPosition = new Vector3(-12, -DialogHeight - offset, 0);
            DialogPos TempDialogPos = new DialogPos();
            TempDialogPos.RT = PDialogue.GetComponent<RectTransform>();
            TempDialogPos.Pos = new Vector3(-12, -DialogHeight - offset, 0);
            DialogPosList.Add(TempDialogPos);


            string TemStr = WorldEvent.Dialog;
            PDialogue.transform.Find("Text").GetComponent<Text>().text = TemStr;
            // Worked height for a 30-character text: 13 characters per row gives 3 rows, so 72 for
            // the text box. Adding one row gives 96, which is already above the 62 minimum. The
            // panel gets 96 / 4 = 24, and 96 + 20 = 116 is added to the cursor. A 5-character text
            // is raised to 62 and advances the cursor by 82.
            float Temh = WordSize * 1.2f * CountTextRow(TemStr, WordSize, Width);
            PDialogue.transform.Find("Text").GetComponent<RectTransform>().sizeDelta = new Vector2(Width, Temh);
            Temh += WordSize * 1.2f;
            Temh = Temh > 62 ? Temh : 62;
            PDialogue.transform.Find("Panel").GetComponent<RectTransform>().sizeDelta = new Vector2(70, Temh / 4);
            Temh += offset;

            DialogHeight += Temh;

            PDialogue.transform.Find("Role/role").GetComponent<RoleUIControl>().ShowImage(PersonImage);
        }
        else
        {
            // The marker is placed at the cursor but does not advance DialogHeight, so the next
            // bubble goes in the same spot.
            GameObject PDialogue = Instantiate(NoNewDialogPre, Vector2.zero, Quaternion.identity);
            PDialogue.transform.SetParent(GameObject.Find("Canvas/Gen/PersonDialog/back/DialoguePanel/mask/DialoguePanel").transform, false);
            PDialogue.name = "NoNewDialog";
            PDialogue.transform.SetAsLastSibling();
            PDialogue.GetComponent<RectTransform>().localPosition = new Vector3(0, -DialogHeight - offset, 0);
            DialogPos TempDialogPos = new DialogPos();
            TempDialogPos.RT = PDialogue.GetComponent<RectTransform>();
            TempDialogPos.Pos = new Vector3(0, -DialogHeight - offset, 0);
            DialogPosList.Add(TempDialogPos);
        }
        // Answer 0 makes this the current pending entry and shows its buttons; answers 1 and 2 add
        // the boss reply. Other values draw nothing more.
        switch (EventHis.Answer)
        {
            case 0:
                CurrEvent = EventHis;
                ShowAnsButton(WorldEvent);
                break;
            case 1:
            case 2:
                ShowAns(EventHis);
                break;
            default:
                break;
        }

        // Called after every bubble so the scroll area grows and its contents are put back in
        // place.
        SetDialoguePanelSize();
    }

    /// <summary>
    /// Adds the boss reply for an answered entry, choosing Ans1 or Ans2 from CurrWorldEvent. It
    /// must therefore run while CurrWorldEvent still holds the same event.
    /// </summary>
    public void ShowAns(PersonModel.EventHisSt Dialog)
    {
        if (Dialog.Answer == 0)
        {
            return;
        }

        // Removes every object tagged NoNewDialog, so a placeholder marker does not stay on screen
        // once a reply is drawn.
        if (GameObject.FindGameObjectWithTag("NoNewDialog"))
        {
            GameObject [] NoNewDialogs = GameObject.FindGameObjectsWithTag("NoNewDialog");
            foreach(GameObject g in NoNewDialogs)
            {
                Destroy(g);
            }
        }

        GameObject Panel = Instantiate(BossDialogPre, Vector2.zero, Quaternion.identity);
        Panel.transform.SetParent(GameObject.Find("Canvas/Gen/PersonDialog/back/DialoguePanel/mask/DialoguePanel").transform, false);
        Panel.name = "DialogueBoss";
        Panel.transform.SetAsLastSibling();
        Panel.GetComponent<RectTransform>().localPosition = new Vector3(-12, -DialogHeight - offset, 0);

        DialogPos TempDialogPos = new DialogPos();
        TempDialogPos.RT = Panel.GetComponent<RectTransform>();
        TempDialogPos.Pos = new Vector3(-12, -DialogHeight - offset, 0);
        DialogPosList.Add(TempDialogPos);
        WorldEventsModel.WorldEventsSt WorldEvent = CurrWorldEvent;

        string TemStr = string.Empty;
        if (Dialog.Answer == 1)
        {
            TemStr = WorldEvent.Ans1;
        }
        if (Dialog.Answer == 2)
        {
            TemStr = WorldEvent.Ans2;
        }
        Panel.transform.Find("Text").GetComponent<Text>().text = TemStr;
        Panel.transform.Find("Role/role").GetComponent<RoleUIControl>().ShowImage(BossImage);

        // Uses the same height rule as person bubbles, so both kinds of bubble advance
        // DialogHeight the same way.
        float TemH = WordSize * 1.2f * CountTextRow(TemStr, WordSize, Width);
        Panel.transform.Find("Text").GetComponent<RectTransform>().sizeDelta = new Vector2(Width, TemH);
        TemH += WordSize * 1.2f;
        TemH = TemH > 62 ? TemH : 62;
        Panel.transform.Find("Panel").GetComponent<RectTransform>().sizeDelta = new Vector2(70, TemH / 4);
        TemH += offset;
        DialogHeight += TemH;

        SetDialoguePanelSize();
    }

    /// <summary>
    /// Shows both answer buttons with the event's two answer texts. For each button, a callback
    /// parameter from the listed set shows a reward icon from AdsManager and logs an AD_Show event
    /// through YMEvent.
    /// </summary>
    public void ShowAnsButton(WorldEventsModel.WorldEventsSt WorldEvent)
    {
        string ansTemStr1 = WorldEvent.Ans1;
        string ansTemStr2 = WorldEvent.Ans2;

        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Text").GetComponent<Text>().text = ansTemStr1;
        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1").GetComponent<RectTransform>().localScale = new Vector2(1, 1);
        switch (WorldEvent.CallBack1Para)
        {
            case "ParkDailog":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getVideoRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
            case "EmployDailogDe":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
            case "EmployDailogPr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
            case "EmployDailogDr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
            case "EmployDailogOp":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
            case "EmployDailogHr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack1Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack1Para);
                break;
            // Any other parameter hides the reward icon by scaling it to zero. That icon stays
            // hidden until a later event matches a listed case.
            default:
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1/Reward").GetComponent<RectTransform>().localScale = Vector2.zero;
                break;

        }
        switch (WorldEvent.CallBack2Para)
        {
            case "ParkDailog":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getVideoRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
            case "EmployDailogDe":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
            case "EmployDailogPr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
            case "EmployDailogDr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
            case "EmployDailogOp":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
            case "EmployDailogHr":
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.one;
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward/Image").GetComponent<Image>().sprite = AdsManager.instance.getEDialogRewardImage(WorldEvent.CallBack2Para);
                YMEvent.instance.SetYMEvent(YMEvent.YMEventID.AD_Show, WorldEvent.CallBack2Para);
                break;
            default:
                GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Reward").GetComponent<RectTransform>().localScale = Vector2.zero;
                break;
        }

        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2/Text").GetComponent<Text>().text = ansTemStr2;
        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2").GetComponent<RectTransform>().localScale = new Vector2(1, 1);
    }

    /// <summary>
    /// The panel height is at least 566; above that it is the content height plus 40. Example:
    /// DialogHeight 600 gives 640, and 300 gives 566.
    /// </summary>
    public void SetDialoguePanelSize()
    {
        float PanelHeight = DialogHeight > 566 ? DialogHeight + 40 : 566;
        GameObject.Find("Canvas/Gen/PersonDialog/back/DialoguePanel/mask/DialoguePanel").GetComponent<RectTransform>().sizeDelta = new Vector2(518, PanelHeight);
        // The scrollbar reset is delayed 0.05 seconds through Invoke, so it runs after this
        // frame's size change.
        Invoke("SetBarToFoot", 0.05f);
        // Every saved bubble gets its recorded position back. Entries whose bubble was destroyed
        // compare equal to null and are skipped.
        foreach (DialogPos n in DialogPosList)
        {
            if (n.RT != null)
            {
                n.RT.localPosition = n.Pos;
            }
        }
    }

    /// <summary>
    /// Sets the dialogue scrollbar to value 0. SetDialoguePanelSize schedules this after each
    /// resize.
    /// </summary>
    public void SetBarToFoot()
    {
        GameObject.Find("Canvas/Gen/PersonDialog/back/DialoguePanel/Scrollbar").GetComponent<Scrollbar>().value = 0;
    }

    /// <summary>
    /// The row count is ceil(length / characters per row), where characters per row is floor(Width
    /// / WordSize). If Width is smaller than WordSize that value is 0 and the division throws.
    /// </summary>
    public float CountTextRow(string text, int WordSize, float Width)
    {
        // Example: Width 260 and WordSize 20 give 13 per row. A 30-character text gives
        // floor(30/13) = 2 rows, and the remainder of 4 adds one more, for 3 rows.
        int CharsPerRow = Mathf.FloorToInt(Width / WordSize);
        int TextRow = Mathf.FloorToInt(text.Length / CharsPerRow);
        if (text.Length % CharsPerRow > 0)
        {
            TextRow++;
        }
        return TextRow;
    }

    /// <summary>
    /// Button handler for answer AnsS. It marks the pending entry, triggers the effects, draws the
    /// reply, hides the buttons, schedules the next event and saves.
    /// </summary>
    public void OnAns(int AnsS)
    {
        UIManager.instance.PlayOnButtonAudio();
        PersonModel.EventHisSt PreEvent = new PersonModel.EventHisSt();
        // Picks the last entry in the list whose Answer is 0, which is the pending one when only
        // one is unanswered.
        foreach (PersonModel.EventHisSt n in CurrPerson.EventHisList)
        {
            if (n.Answer == 0)
            {
                PreEvent = n;
            }
        }
        PreEvent.Answer = AnsS;

        // Event indices above 50000 are also passed to SpecialEventModel along with the chosen
        // callback name and parameter.
        if (CurrWorldEvent.index > 50000)          //特殊事件触发
        {
            if (AnsS == 1)
            {
                SpecialEventModel.instance.ActionSpecialEvent(PreEvent.Answer, CurrWorldEvent.CallBackAns1, CurrWorldEvent.CallBack1Para, SpecialEventModel.instance.WorldEventToSE(CurrWorldEvent));
            }
            else
            {
                SpecialEventModel.instance.ActionSpecialEvent(PreEvent.Answer, CurrWorldEvent.CallBackAns2, CurrWorldEvent.CallBack2Para, SpecialEventModel.instance.WorldEventToSE(CurrWorldEvent));
            }
        }

        // ChangeAnsData runs before ShowAns and before the delayed next event, while
        // CurrWorldEvent still holds the answered event.
        ChangeAnsData(CurrWorldEvent.Plat, AnsS);
        QuestionModel.instance.AddEventToGameTigger(PreEvent.EventIndex, AnsS);
        // Example: event 7 gives 14 for answer 1 and 15 for answer 2, so each event and answer
        // pair maps to its own number.
        BossModel.instance.AddSpecial(PreEvent.EventIndex*2+AnsS-1);            //为了成就做准备，成就是每个事件对应选择成一个数
        BossModel.instance.AddEvent(PreEvent.EventIndex);

        // Writes the answered entry into the last slot, which relies on the pending entry being
        // last in the list.
        CurrPerson.EventHisList[CurrPerson.EventHisList.Count-1] = PreEvent;
        CurrEvent = PreEvent;
        // The week count moves forward by the event's AddWeek value.
        GameManage.instance.weekAdd(CurrWorldEvent.AddWeek);  //根据是否回答问题决定是否推进周数

        ShowPersonData(CurrPerson.Data);
        ShowAns(CurrEvent);
        HideAnsButton();
        if (CurrPerson.EventHisList.Count >= 2)
        {
            if (CurrPerson.EventHisList[CurrPerson.EventHisList.Count - 2].EventIndex > 0)
            {
                // The next event arrives after a random 0.8–1.5 second pause, so the reply is
                // visible first.
                Invoke("InvokeShowNextDialog", UnityEngine.Random.Range(.8f, 1.5f));
            }
            else
            {
                Invoke("InvokeShowNextDialog", UnityEngine.Random.Range(.8f, 1.5f));
            }
        }
        else
        {
            Invoke("InvokeShowNextDialog", UnityEngine.Random.Range(.8f, 1.5f));
        }
        SaveDataModel.SaveData();
    }

    /// <summary>
    /// Applies the chosen answer's person and project changes. Unless the callback name is the
    /// string "Null", it also starts that method of this class by name, with its parameter in
    /// CallBackParaTemp.
    /// </summary>
    public void ChangeAnsData(string m_PlatName, int AnsS) //PlatName  项目的名称
    {
        if (AnsS == 0)
        {
            return;
        }

        if (AnsS == 1)                                  //选项一回答
        {
            ChangePersonData(CurrWorldEvent.ResPersonDataAns1);
            ChangeProjectData(m_PlatName, CurrWorldEvent.ResProjectDataAns1, CurrWorldEvent.forPara, CurrWorldEvent.AddWeek);
            if (CurrWorldEvent.CallBackAns1 != "Null")
            {
                CallBackParaTemp = CurrWorldEvent.CallBack1Para;
                // Invoke looks up the method by name on this component, such as GetCat, addEmploy
                // or ChangePersonState, and runs it later rather than inside this call.
                Invoke(CurrWorldEvent.CallBackAns1, 0);
            }
        }
        if (AnsS == 2)                                 //回答选项二
        {
            ChangePersonData(CurrWorldEvent.ResPersonDataAns2);
            ChangeProjectData(m_PlatName, CurrWorldEvent.ResProjectDataAns2, CurrWorldEvent.forPara, CurrWorldEvent.AddWeek);
            if (CurrWorldEvent.CallBackAns2 != "Null")
            {
                CallBackParaTemp = CurrWorldEvent.CallBack2Para;
                Invoke(CurrWorldEvent.CallBackAns2, 0);
            }
        }
    }

    /// <summary>
    /// Adds each delta, floors the result at zero, then caps Data[0], Data[1] and Data[2] at their
    /// maximums. Example: morale 90 plus 20 with a maximum of 100 gives 100.
    /// </summary>
    public void ChangePersonData(float[] Data)
    {
        for(int i = 0; i < Data.Length; i++)
        {
            CurrPerson.Data[i] += Data[i];
            CurrPerson.Data[i] = CurrPerson.Data[i] >= 0 ? CurrPerson.Data[i] : 0;
        }
        CurrPerson.Data[0] = CurrPerson.Data[0] <= PersonModel.instance.CapaMax ? CurrPerson.Data[0] : PersonModel.instance.CapaMax;
        CurrPerson.Data[1] = CurrPerson.Data[1] <= PersonModel.instance.MoraleMax ? CurrPerson.Data[1] : PersonModel.instance.MoraleMax;
        CurrPerson.Data[2] = CurrPerson.Data[2] <= PersonModel.instance.FavorMax ? CurrPerson.Data[2] : PersonModel.instance.FavorMax;
    }

    /// <summary>
    /// Passes the project deltas and the week value to QuestionModel.changeAllData.
    /// </summary>
    public void ChangeProjectData(string m_PlatName, float[] Data, bool forPara, float m_Week = 0)
    {
        QuestionModel.instance.changeAllData(m_PlatName, Data, forPara, m_Week);
    }

    /// <summary>
    /// Hides both answer buttons by setting their scale to zero; ShowAnsButton sets it back to one.
    /// </summary>
    public void HideAnsButton()
    {
        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer1").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
        GameObject.Find("Canvas/Gen/PersonDialog/back/Answer/Answer2").GetComponent<RectTransform>().localScale = new Vector2(0, 0);
    }

    /// <summary>
    /// Runs by delayed Invoke from OnAns: plays the sound, adds a new event and shows it.
    /// </summary>
    public void InvokeShowNextDialog()
    {
        UIManager.instance.PlayOnButtonAudio();
        GetNewEvent();
        ShowOneDialog(CurrEvent);
    }

    /// <summary>
    /// Adds and shows the placeholder event, then sets the person's state to Work through
    /// ChangePersonState.
    /// </summary>
    public void InvokeShowEmptyDialog()
    {
        GetEmptyEvent();
        ShowOneDialog(CurrEvent);
        CallBackParaTemp = "Work";
        ChangePersonState();
    }

    /// <summary>
    /// Saves the person before leaving. If an object tagged EmployeeUI is present, its row for this
    /// person is refreshed too.
    /// </summary>
    public void OutAnim()
    {
        UIManager.instance.PlayOnButtonAudio();
        SavePersonData();
        GameObject EmployeeUI = GameObject.FindGameObjectWithTag("EmployeeUI");
        if (EmployeeUI)
        {
            EmployeeUI.GetComponent<EmployeeUIControl>().RefOneEmployState(CurrPerson);
        }
        GetComponent<Animation>().Play("UIOutAnim");
    }

    public void SavePersonData()
    {
        PersonModel.instance.ChangePersonData(CurrPerson);
    }

    /// <summary>
    /// Removes the game state that EnterAnim added, then destroys this window.
    /// </summary>
    public void DestroyThis()
    {
        GameManage.instance.RemoveGameState(currGameState);
        Destroy(gameObject);
    }

    public void ChangePersonState()
    {
        // CallBackParaTemp must hold the exact name of a RoleState member; Enum.Parse throws on
        // any other string.
        CurrPerson.roleState = (RoleUIControl.RoleState)System.Enum.Parse(typeof(RoleUIControl.RoleState), CallBackParaTemp);
        Debug.Log(CurrPerson.name + " 状态改变为 " + CurrPerson.roleState);
    }

    public void GetCat()
    {
        BossModel.instance.isHaveCat = true;
    }

    public void FinancStart()
    {
        QuestionModel.instance.FinancStart();
    }

    /// <summary>
    /// CallBackParaTemp must hold an integer person index. The shared EmployIndex counter goes up
    /// before it is assigned, so the new hire gets the previous value plus one.
    /// </summary>
    public void addEmploy()
    {
        QuestionModel.EmploySt newEm = new QuestionModel.EmploySt();
        newEm.PersonIndex = int.Parse(CallBackParaTemp);
        string PersonName = PersonModel.instance.GetPersonByIndex(int.Parse(CallBackParaTemp)).name;
        Debug.Log("新入职员工："+PersonName);
        QuestionModel.instance.EmployIndex++;
        newEm.employIndex = QuestionModel.instance.EmployIndex;
        QuestionModel.instance.employList.Add(newEm);
        Debug.Log("员工数量：" + QuestionModel.instance.employList.Count);
    }

    public void GetFinanc()
    {
        // Adds 90% of the financing result to the "self" data, so a result of 1000 adds 900.
        float FinancingResult = QuestionModel.instance.FinancRes();
        QuestionModel.instance.changeOneData("self", FinancingResult * .9f, 1, false);
    }
}
