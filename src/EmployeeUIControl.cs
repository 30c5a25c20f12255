/*
 * Builds and animates the employee office grid. EnterAnim caches QuestionModel and PersonModel,
 * creates one seat per employ in QuestionModel.employList, draws bookshelf decorations from
 * BossModel, sizes the scroll panel and rolls an initial state for every seat. When AdsLoadCheck
 * passes, it also preloads the employ-dialog reward video. Each frame, Update advances each seated
 * person's CurrTime; once that passes NextTime, it rolls a new state through RandOneEmployeeState
 * and schedules the next roll 120–240 seconds ahead. A roll either queues a world event (question
 * state) or appends a happy, work or sleep mood entry, and it sets the seat's click handler and
 * Animator parameter. The result is written back with PersonModel.ChangePersonData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class EmployeeUIControl : MonoBehaviour
{
    /// <summary>
    /// Pairs an employ record with the seat GameObject created for it, so click handlers and state
    /// rolls can reach both.
    /// </summary>
    private struct EmployInsSt
    {
        public QuestionModel.EmploySt employ;
        public GameObject employIns;
    }

    public GameObject SteatPre = null;
    public GameObject AddSteatPre = null;
    private QuestionModel questionM;
    private PersonModel PersonM;

    //随机时间
    private float RefTimeMin = 120.0f;
    /// <summary>
    /// Bounds in seconds for the random delay before an employee's next state roll; Update draws
    /// NextTime between RefTimeMin and this value.
    /// </summary>
    private float RefTimeMax = 240.0f;

    /// <summary>
    /// After InitEmployees this refers to the same List instance as QuestionModel.employList, not a
    /// copy, so SetPanelHeight counts the model's current employees.
    /// </summary>
    private List<QuestionModel.EmploySt> employList = new List<QuestionModel.EmploySt>();
    /// <summary>
    /// One entry per seat currently on screen. RefEmployees destroys these seat objects and clears
    /// the list before rebuilding it.
    /// </summary>
    private List<EmployInsSt> employObjList = new List<EmployInsSt>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The person is handed back through ChangePersonData at the end of every iteration,
        // whether or not a new state was rolled, so the CurrTime increase is stored each frame.
        for (int i = 0; i < employObjList.Count; i++)
        {
            EmployInsSt tempEmployObj = employObjList[i];
            PersonModel.PersonSt person = PersonModel.instance.GetPersonByIndex(tempEmployObj.employ.PersonIndex);
            person.CurrTime = person.CurrTime + Time.deltaTime;
            // When CurrTime passes NextTime, a fresh state is rolled and the timer restarts at 0
            // with a new delay between RefTimeMin and RefTimeMax.
            if (person.CurrTime > person.NextTime)
            {
                person = RandOneEmployeeState(tempEmployObj);
                person.CurrTime = 0;
                person.NextTime = UnityEngine.Random.Range(RefTimeMin, RefTimeMax);
            }
            PersonModel.instance.ChangePersonData(person);
            employObjList[i] = tempEmployObj;
        }
    }

    //进入动画
    public void EnterAnim()
    {
        // These components must be cached first, because InitEmployees and RandOneEmployeeState
        // read questionM and PersonM.
        questionM = GameObject.Find("questionModel").GetComponent<QuestionModel>();
        PersonM = GameObject.Find("questionModel").GetComponent<PersonModel>();
        // InitEmployees fills employObjList, which RandAllEmployeeState walks below, so seats have
        // to be created before the first roll.
        InitEmployees();
        ShowAllItemImage();

        SetPanelHeight();
        RandAllEmployeeState();

        //预加载各类型问题广告
        if (AdsLoadCheck())
        {
            // The load callback only logs the returned code; nothing else here waits on it.
            AdsManager.instance.loadRewardVideo(AdsManager.instance.getVideoCodeId(AdsManager.VideoSceneName.EmployDailog),
                (string l_code) =>
                {
                    Debug.Log("Do Load.callback " + l_code);
                }
            );
        }
    }

    /// <summary>
    /// Checks five event ids in turn, each with the same count of 50 and the same video scene. It
    /// returns true as soon as one check passes, and false only when all five fail.
    /// </summary>
    private bool AdsLoadCheck()
    {
        bool allIsLoaded = false;
        allIsLoaded = SpecialEventModel.instance.AdsLoadCheck(50002, 50, AdsManager.VideoSceneName.EmployDailog);
        if (allIsLoaded)
        {
            return allIsLoaded;
        }
        allIsLoaded = SpecialEventModel.instance.AdsLoadCheck(50003, 50, AdsManager.VideoSceneName.EmployDailog);
        if (allIsLoaded)
        {
            return allIsLoaded;
        }
        allIsLoaded = SpecialEventModel.instance.AdsLoadCheck(50004, 50, AdsManager.VideoSceneName.EmployDailog);
        if (allIsLoaded)
        {
            return allIsLoaded;
        }
        allIsLoaded = SpecialEventModel.instance.AdsLoadCheck(50005, 50, AdsManager.VideoSceneName.EmployDailog);
        if (allIsLoaded)
        {
            return allIsLoaded;
        }
        allIsLoaded = SpecialEventModel.instance.AdsLoadCheck(50006, 50, AdsManager.VideoSceneName.EmployDailog);
        if (allIsLoaded)
        {
            return allIsLoaded;
        }
        return allIsLoaded;
    }

    /// <summary>
    /// Only appends: existing seats are not cleared here, which is why RefEmployees destroys them
    /// and empties employObjList before calling this.
    /// </summary>
    public void InitEmployees()
    {
        employList = questionM.employList;
        foreach (QuestionModel.EmploySt item in employList)
        {
            // Each iteration gets its own employTemp, so every seat's click handler opens the
            // record of its own employee.
            QuestionModel.EmploySt employTemp;
            employTemp = new QuestionModel.EmploySt();
            employTemp = item;

            GameObject newSteatObj = AddEmptySteat();

            //显示包装
            newSteatObj.transform.Find("Role/role").GetComponent<RoleUIControl>().ShowImageByIndex(PersonM.GetPersonByIndex(employTemp.PersonIndex).image);

            newSteatObj.GetComponent<Button>().onClick.AddListener(() =>
            {
                UIManager.instance.PlayOnButtonAudio();
                ShowEmployeeRecordUI(employTemp);
            });

            EmployInsSt employObj = new EmployInsSt();
            employObj.employ = employTemp;
            employObj.employIns = newSteatObj;

            employObjList.Add(employObj);
        }  
    }

    public void RefEmployees()
    {
        for (int i = 0; i < employObjList.Count; i++)
        {
            Destroy(employObjList[i].employIns);
        }
        employObjList.Clear();

        InitEmployees();
    }

    public GameObject AddEmptySteat()
    {
        // Passing false to SetParent keeps the prefab's local layout instead of its world
        // position, and SetAsLastSibling places the new seat after the existing ones.
        GameObject newSteat = Instantiate(SteatPre, Vector2.zero, Quaternion.identity);
        newSteat.transform.SetParent(GameObject.Find("Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel/EmployeePanel").transform, false);
        newSteat.name = "Steat";
        newSteat.transform.SetAsLastSibling();

        return newSteat;
    }

    /// <summary>
    /// The extra seat has no employ and no click handler, and it is not added to employObjList.
    /// </summary>
    public void OnAddSteat()
    {
        AddEmptySteat();
    }

    //设置面板高度
    public void SetPanelHeight()
    {
        // Four seats per row at 208 units each, a partial row counting as a full one, plus 400
        // extra, never below 1100. For 9 employees, 2 full rows give 416, the leftover adds 208
        // and 400 more makes 1024, which is raised to 1100. For 17 employees, 5 rows give 1040
        // plus 400, which is 1440.
        float minHeight = 1100.0f;

        float panelHeight = 208.0f * Mathf.FloorToInt(employList.Count / 4);
        if ((employList.Count % 4) > 0)
        {
            panelHeight += 208.0f;
        }
        panelHeight += 400;
        panelHeight = panelHeight > minHeight ? panelHeight : minHeight;
        GameObject.Find("Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel").GetComponent<RectTransform>().sizeDelta = new Vector2(720f, panelHeight);
    }

    public void ShowEmployeeRecordUI(QuestionModel.EmploySt employ)
    {
        GameObject.Find("uiManager").GetComponent<UIManager>().ShowEmployeeRecordUI(employ);
    }

    public void ShowItemImageSettingUI(GameObject obj)
    {
        UIManager.instance.PlayOnButtonAudio();
        UIManager.instance.ShowItemImageSettingUI(obj);
    }

    //书架装饰展示
    public void ShowAllItemImage()
    {
        // The item list is initialised on first use. Drawing starts at ItemPlaceInBossRoomCount,
        // so places below it are skipped here.
        if (!BossModel.instance.CheckItemList())
            BossModel.instance.InitItemImageList();
        for (int i = BossModel.instance.ItemPlaceInBossRoomCount; i < BossModel.ItemPlaceCount; i++)
        {
            ShowOneItemImage(i, BossModel.instance.ItemImageList[i]);
        }
    }
    //装饰品摆放
    public void PlaceOneItem(int Placeindex, int ItemIndex)
    {

        // Moves rather than copies: the first place already holding ItemIndex is set to -1 (empty)
        // before the item goes to Placeindex. The old place is redrawn only if it is at or above
        // ItemPlaceInBossRoomCount. Moving item 5 from place 12 to place 20 empties and redraws
        // place 12, then sets and draws place 20.
        int ItemCurIndex = -1;
        for (int i = 0; i < BossModel.ItemPlaceCount; i++)
        {
            if (BossModel.instance.ItemImageList[i] == ItemIndex)
            {
                ItemCurIndex = i;
                break;
            }
        }
        if (ItemCurIndex != -1)
        {
            BossModel.instance.ItemImageList[ItemCurIndex] = -1;
            if (ItemCurIndex >= BossModel.instance.ItemPlaceInBossRoomCount)
                ShowOneItemImage(ItemCurIndex, -1);
        }

        BossModel.instance.ItemImageList[Placeindex] = ItemIndex;
        ShowOneItemImage(Placeindex, ItemIndex);
    }

    /// <summary>
    /// Marks the place empty with -1 and redraws it with the empty sprite.
    /// </summary>
    public void dischargeItem(int PlaceIndex)
    {
        BossModel.instance.ItemImageList[PlaceIndex] = -1;
        ShowOneItemImage(PlaceIndex, -1);

    }

    //单个书架物品展示
    public void ShowOneItemImage(int Placeindex, int ItemIndex)
    {
        Image ItemImage;
        // Indexes below ItemPlaceCount address the slot named after the index; anything at or past
        // ItemPlaceCount uses item36.
        if (Placeindex < BossModel.instance.ItemPlaceInBossRoomCount)
        {
            ItemImage = GameObject.Find("Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item" + Placeindex).GetComponent<Image>();
        }
        else if (Placeindex < BossModel.ItemPlaceCount)
        {
            ItemImage = GameObject.Find("Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item" + Placeindex).GetComponent<Image>();
        }
        else
        {
            ItemImage = GameObject.Find("Canvas/Gen/EmployeeUI/Mask/EmployeeUIPanel/Bookshelf/Item/item36").GetComponent<Image>();
        }

        Sprite sprite;
        // A negative ItemIndex, such as the -1 used for empty places, loads the Empty sprite;
        // otherwise the sprite named after the index is loaded from Resources.
        if (ItemIndex >= 0)
            sprite = Resources.Load<Sprite>("ItemImage/ItemImage" + ItemIndex.ToString());
        else
            sprite = Resources.Load<Sprite>("ItemImage/Empty");
        ItemImage.sprite = sprite;
        // SetNativeSize resizes the image to the sprite's own size, then x and y are scaled by 1.6
        // and z is set to 0.
        ItemImage.SetNativeSize();
        ItemImage.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.6f, 1.6f, 0);
    }

    //所有人移出去
    public void RandAllEmployeeState()
    {
        foreach (EmployInsSt item in employObjList)
        {
            PersonModel.PersonSt person = RandOneEmployeeState(item);
            PersonModel.instance.ChangePersonData(person);
        }
    }

    /// <summary>
    /// Decides and applies the next on-screen state for one employee and returns the updated
    /// PersonSt. Nothing is stored here; callers pass the result to ChangePersonData.
    /// </summary>
    private PersonModel.PersonSt RandOneEmployeeState(EmployInsSt employObj)
    {
        PersonModel.PersonSt person = PersonM.GetPersonByIndex(employObj.employ.PersonIndex);
        GameObject seat = employObj.employIns;

        GameObject employImg = employObj.employIns.transform.Find("Role/role").gameObject;

        // A new state is considered only if the history is empty, the last entry is a mood entry
        // (negative index), or the last event has been answered (Answer not 0). An unanswered
        // world event falls through to the final else and keeps the question state.
        if (person.EventHisList.Count == 0 || person.EventHisList[person.EventHisList.Count - 1].EventIndex < 0
            || person.EventHisList[person.EventHisList.Count - 1].Answer != 0)
        {
            // A world event with an index above 0 takes priority over any mood roll.
            WorldEventsModel.WorldEventsSt worldEvent = WorldEventsModel.instance.GetWorldEvent(person);
            if (worldEvent.index > 0)
            {
                // An unanswered mood entry at the end of the history is replaced rather than kept.
                // The same step runs in every mood branch below, so pending mood entries do not
                // pile up.
                if (person.EventHisList.Count > 0)
                {
                    if (person.EventHisList[person.EventHisList.Count - 1].EventIndex < 0)
                    {
                        if (person.EventHisList[person.EventHisList.Count - 1].Answer == 0)
                        {
                            person.EventHisList.RemoveAt(person.EventHisList.Count - 1);
                        }
                    }
                }

                PersonModel.EventHisSt tempSt2 = new PersonModel.EventHisSt();
                tempSt2.Answer = 0;
                tempSt2.EventIndex = worldEvent.index;
                tempSt2.WorldTime = GameManage.instance.GetWorldTime();
                person.EventHisList.Add(tempSt2);

                // Old listeners are removed so a click runs only the newest handler. A question
                // seat opens only the record.
                seat.GetComponent<Button>().onClick.RemoveAllListeners();
                seat.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ShowEmployeeRecordUI(employObj.employ);
                });

                // Animator RoleState values used in this method: 1 work, 2 happy, 3 question, 4
                // sleep.
                employImg.GetComponent<Animator>().SetInteger("RoleState", 3);
                person.roleState = RoleUIControl.RoleState.Question;
            }
            else if (person.CurrTime + Time.deltaTime < person.NextTime && CheckPersonState(person.EventHisList, person.roleState))
            {
                // Reached when no world event is available. If the timer has not yet expired and
                // the last history entry still matches roleState, the current animation is
                // replayed without a new roll or a change to the history.
                employImg.GetComponent<Animator>().SetInteger("RoleState", (int)person.roleState);
            }
            else
            {
                //随机一个类型
                float Happy = person.Data[1] + person.Data[2] + ((person.Data[3] / 3000) - person.Data[0]) * 30;
                // Weights for the three moods. Happy = Data[1] + Data[2] + (Data[3]/3000 −
                // Data[0]) × 30, floored at 10. Tired = (100 − Data[1]) + (Data[0] − Data[3]/3000)
                // × 30, clamped to 10–100. The neutral weight is a fixed 700. For Data = {2, 60,
                // 50, 3000}, Happy = 60 + 50 − 30 = 80 and Tired = 40 + 30 = 70.
                Happy = Happy > 10 ? Happy : 10;

                float Nothing = 700.0f;
                Nothing = Nothing > 0 ? Nothing : 0;
                float Tired = (100 - person.Data[1]) + (person.Data[0] - (person.Data[3] / 3000)) * 30;
                Tired = Tired > 10 ? Tired : 10;
                Tired = Tired > 100 ? 100 : Tired;
                
                float totalWeight = Happy + Nothing + Tired;
                // One draw over the summed weights picks the branch. With weights 80, 700 and 70,
                // values below 80 give happy, values below 780 give work and the rest give sleep.
                float rand = UnityEngine.Random.Range(0.0f, totalWeight);

                if (rand < Happy)
                {
                    //快乐事件
                    if (person.EventHisList.Count > 0)
                    {
                        if (person.EventHisList[person.EventHisList.Count - 1].EventIndex < 0)
                        {
                            if (person.EventHisList[person.EventHisList.Count - 1].Answer == 0)
                            {
                                person.EventHisList.RemoveAt(person.EventHisList.Count - 1);
                            }
                        }
                    }

                    // Mood entries use fixed negative indexes: -2 happy, -1 work, -3 sleep.
                    // CheckPersonState relies on the same mapping.
                    WorldEventsModel.WorldEventsSt moodEvent = WorldEventsModel.instance.GetEventByIndex(-2);
                    PersonModel.EventHisSt tempSt1 = new PersonModel.EventHisSt();
                    tempSt1.Answer = 0;
                    tempSt1.EventIndex = moodEvent.index;
                    tempSt1.WorldTime = GameManage.instance.GetWorldTime();
                    person.EventHisList.Add(tempSt1);

                    seat.GetComponent<Button>().onClick.RemoveAllListeners();
                    // Happy and sleep seats open both the record and the person's dialogue on
                    // click, while a work seat opens only the record.
                    seat.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ShowEmployeeRecordUI(employObj.employ);
                        UIManager.instance.ShowPersonDialogue(person);
                    });

                    employImg.GetComponent<Animator>().SetInteger("RoleState", 2);
                    person.roleState = RoleUIControl.RoleState.Happy;
                }
                else if (rand < Happy + Nothing)
                {
                    //无事发生
                    if (person.EventHisList.Count > 0)
                    {
                        if (person.EventHisList[person.EventHisList.Count - 1].EventIndex < 0)
                        {
                            if (person.EventHisList[person.EventHisList.Count - 1].Answer == 0)
                            {
                                person.EventHisList.RemoveAt(person.EventHisList.Count - 1);
                            }
                        }
                    }

                    WorldEventsModel.WorldEventsSt moodEvent = WorldEventsModel.instance.GetEventByIndex(-1);
                    PersonModel.EventHisSt tempSt1 = new PersonModel.EventHisSt();
                    tempSt1.Answer = 0;
                    tempSt1.EventIndex = moodEvent.index;
                    tempSt1.WorldTime = GameManage.instance.GetWorldTime();
                    person.EventHisList.Add(tempSt1);

                    seat.GetComponent<Button>().onClick.RemoveAllListeners();
                    seat.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ShowEmployeeRecordUI(employObj.employ);
                    });

                    employImg.GetComponent<Animator>().SetInteger("RoleState", 1);
                    person.roleState = RoleUIControl.RoleState.Work;
                }
                else
                {
                    //累的事件
                    if (person.EventHisList.Count > 0)
                    {
                        if (person.EventHisList[person.EventHisList.Count - 1].EventIndex < 0)
                        {
                            if (person.EventHisList[person.EventHisList.Count - 1].Answer == 0)
                            {
                                person.EventHisList.RemoveAt(person.EventHisList.Count - 1);
                            }
                        }
                    }

                    WorldEventsModel.WorldEventsSt moodEvent = WorldEventsModel.instance.GetEventByIndex(-3);
                    PersonModel.EventHisSt tempSt1 = new PersonModel.EventHisSt();
                    tempSt1.Answer = 0;
                    tempSt1.EventIndex = -3;
                    tempSt1.WorldTime = GameManage.instance.GetWorldTime();
                    person.EventHisList.Add(tempSt1);

                    seat.GetComponent<Button>().onClick.RemoveAllListeners();
                    seat.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ShowEmployeeRecordUI(employObj.employ);
                        UIManager.instance.ShowPersonDialogue(person);
                    });

                    employImg.GetComponent<Animator>().SetInteger("RoleState", 4);
                    person.roleState = RoleUIControl.RoleState.Sleep;
                }

            }
            
            

        }
        else
        {
            // The last world event is still unanswered, so the question state is kept and the
            // seat's existing click handler is left in place.
            employImg.GetComponent<Animator>().SetInteger("RoleState", 3);
            person.roleState = RoleUIControl.RoleState.Question;
        }

        return person;
    }

    //检查现状是否符合
    public bool CheckPersonState(List<PersonModel.EventHisSt> m_EventHisSt, RoleUIControl.RoleState m_roleState)
    {
        // True only when the last history entry matches roleState: a positive index with Question,
        // -1 with Work, -2 with Happy, -3 with Sleep. An empty history, an index of 0 or any
        // mismatch gives false.
        bool result = false;
        if (m_EventHisSt.Count == 0)
        {
            result = false;
        }
        else
        {
            if (m_EventHisSt[m_EventHisSt.Count-1].EventIndex > 0 && m_roleState == RoleUIControl.RoleState.Question)
            {
                result = true;
            }
            if (m_EventHisSt[m_EventHisSt.Count-1].EventIndex == -1 && m_roleState == RoleUIControl.RoleState.Work)
            {
                result = true;
            }
            if (m_EventHisSt[m_EventHisSt.Count-1].EventIndex == -2 && m_roleState == RoleUIControl.RoleState.Happy)
            {
                result = true;
            }
            if (m_EventHisSt[m_EventHisSt.Count-1].EventIndex == -3 && m_roleState == RoleUIControl.RoleState.Sleep)
            {
                result = true;
            }
        }
        return result;
    }

    //刷新单个员工状态
    public void RefOneEmployState(PersonModel.PersonSt Person)
    {
        // The person needs a seat in employObjList; if no entry matches, Find returns a default
        // EmployInsSt with no seat object.
        EmployInsSt item = employObjList.Find(a => a.employ.PersonIndex.Equals(Person.index));
        PersonModel.PersonSt person = RandOneEmployeeState(item);
        PersonModel.instance.ChangePersonData(person);
    }
}
