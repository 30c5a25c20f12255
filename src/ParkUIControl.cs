/*
 * Spawns characters in the park view and walks them along paths. Update counts down NextTime and
 * calls AddWalker, which filters RoleParkBank through isParkHit and WalkingIndexList, picks one
 * entry by weight and passes it to ShowWalker. ShowWalker instantiates PersonPre under the Persons
 * child and queues a WalkerSt. On each frame, MoveWalker advances every walker and reports whether
 * to keep it. WalkingIndexList holds the indexes of people currently on screen, so AddWalker skips
 * them until a Remove path ends and MoveWalker frees them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 园区：按出场库让人物沿移动路径行走，点击可以对话的人物打开对话
/// </summary>
public class ParkUIControl : MonoBehaviour
{
    /// <summary>
    /// Prefab for one walker; it needs a Button on its root and a child named role with a
    /// RoleUIControl and an Animator.
    /// </summary>
    public GameObject PersonPre;

    private class WalkerSt
    {
        public GameObject obj;
        public int personIndex;
        public PersonModel.moveInfo path;
        public int pointIndex;
        public float speed;
    }
    private List<WalkerSt> WalkerList = new List<WalkerSt>();
    /// <summary>
    /// Only people with an index above 0 are added, so anyone with index 0 or less is never blocked
    /// from appearing again.
    /// </summary>
    private List<int> WalkingIndexList = new List<int>();
    /// <summary>
    /// Seconds until the next spawn attempt; it starts at 0, so the first Update already tries to
    /// spawn.
    /// </summary>
    private float NextTime;

    void Update()
    {
        NextTime -= Time.deltaTime;
        if (NextTime <= 0)
        {
            AddWalker();
        }
        // Iterates backwards so RemoveAt does not shift walkers that have not been visited yet.
        for (int i = WalkerList.Count - 1; i >= 0; i--)
        {
            if (!MoveWalker(WalkerList[i]))
            {
                WalkerList.RemoveAt(i);
            }
        }
    }

    //按权重抽一个满足条件的出场，同一个员工不会同时出现两次
    public void AddWalker()
    {
        NextTime = 1f;
        List<PersonModel.RoleParkInfo> parkList = new List<PersonModel.RoleParkInfo>();
        float weightSum = 0;
        foreach (PersonModel.RoleParkInfo item in PersonModel.instance.RoleParkBank)
        {
            if (!WalkingIndexList.Contains(item.roleIndex) && isParkHit(item, GetParkPerson(item)))
            {
                parkList.Add(item);
                weightSum += item.weight;
            }
        }
        // If no entry qualifies, weightSum is 0, the loop below never runs and nothing spawns,
        // with a retry in one second. Example: weights 2 and 3 give a draw in 0..5; a draw of 1.5
        // drops to -0.5 at the first entry, which is picked, while 4 drops to 2 and then -1, which
        // picks the second.
        float randWeight = Random.Range(0f, weightSum);
        foreach (PersonModel.RoleParkInfo item in parkList)
        {
            randWeight -= item.weight;
            if (randWeight <= 0)
            {
                ShowWalker(item);
                return;
            }
        }
    }

    //roleIndex为0时是随机路人
    private PersonModel.PersonSt GetParkPerson(PersonModel.RoleParkInfo m_Info)
    {
        return m_Info.roleIndex > 0 ? PersonModel.instance.GetPersonByIndex(m_Info.roleIndex) : PersonModel.instance.GetRandPerson();
    }

    private void ShowWalker(PersonModel.RoleParkInfo m_Info)
    {
        // The next spawn delay comes from this entry and replaces the 1 second set in AddWalker,
        // e.g. timeMin 3 and timeMax 8 give 3 to 8 seconds.
        NextTime = Random.Range(m_Info.timeMin, m_Info.timeMax);
        PersonModel.PersonSt person = GetParkPerson(m_Info);
        WalkerSt walker = new WalkerSt();
        walker.personIndex = person.index;
        walker.path = PersonModel.instance.GetMoveInfoByIndex(m_Info.movePathIndex);
        walker.speed = m_Info.speed;
        walker.obj = Instantiate(PersonPre, Vector2.zero, Quaternion.identity);
        walker.obj.transform.SetParent(transform.Find("Persons"), false);
        walker.obj.name = "Person";
        // The walker starts on the first path point and pointIndex is 0, so the first MoveWalker
        // call is already on target and applies that point's action at once.
        walker.obj.transform.localPosition = walker.path.postionlist[0];
        walker.obj.transform.Find("role").GetComponent<RoleUIControl>().ShowImageByIndex(person.image);
        if (m_Info.Func == "Dialog")
        {
            walker.obj.GetComponent<Button>().onClick.AddListener(() =>
            {
                UIManager.instance.PlayOnButtonAudio();
                // A person with an index is looked up again when clicked, so the dialogue shows
                // the bank's data at that moment; otherwise the value captured at spawn is used.
                UIManager.instance.ShowPersonDialogue(person.index > 0 ? PersonModel.instance.GetPersonByIndex(person.index) : person);
            });
        }
        if (person.index > 0)
        {
            WalkingIndexList.Add(person.index);
        }
        WalkerList.Add(walker);
    }

    //走到路径点时做该点的动作；走完后按路径结果循环、离场或停下
    private bool MoveWalker(WalkerSt m_Walker)
    {
        Transform walkerTrans = m_Walker.obj.transform;
        Vector3 target = m_Walker.path.postionlist[m_Walker.pointIndex];
        walkerTrans.localPosition = Vector3.MoveTowards(walkerTrans.localPosition, target, m_Walker.speed * Time.deltaTime);
        if (walkerTrans.localPosition != target)
        {
            return true;
        }
        walkerTrans.Find("role").GetComponent<Animator>().SetInteger("Action", (int)m_Walker.path.ActionList[m_Walker.pointIndex]);
        if (m_Walker.pointIndex < m_Walker.path.postionlist.Count - 1)
        {
            m_Walker.pointIndex++;
        }
        else if (m_Walker.path.Result == PersonModel.moveResult.circle)
        {
            m_Walker.pointIndex = 0;
        }
        else if (m_Walker.path.Result == PersonModel.moveResult.Remove)
        {
            // Frees the index so AddWalker may pick this person again; indexes of 0 or less were
            // never added, so nothing is removed for them.
            WalkingIndexList.Remove(m_Walker.personIndex);
            Destroy(m_Walker.obj);
            return false;
        }
        // At the last point with a result other than circle or Remove, pointIndex stays put and
        // the walker stands there, its action set again on every frame, and it stays in both
        // lists.
        return true;
    }

    private bool isParkHit(PersonModel.RoleParkInfo m_Info, PersonModel.PersonSt m_Person)
    {
        WorldEventsModel worldM = WorldEventsModel.instance;
        QuestionModel questionM = QuestionModel.instance;
        if (!worldM.isDataInRange(GameManage.instance.GetProjectWeek(), m_Info.weekMin, m_Info.weekMax)
            || !worldM.isDataInRange(questionM.GameProfit, m_Info.profitMin, m_Info.profitMax))
        {
            return false;
        }
        for (int i = 0; i < PersonModel.PersonDataCount; i++)
        {
            if (!worldM.isDataInRange(m_Person.Data[i], m_Info.PersonData[i, 0], m_Info.PersonData[i, 1]))
            {
                return false;
            }
        }
        for (int i = 0; i < QuestionModel.dataCount; i++)
        {
            if (!worldM.isDataInRange(QuestionModel.currentData[i], m_Info.limitData[i, 0], m_Info.limitData[i, 1]))
            {
                return false;
            }
        }
        // All prerequisite events must be triggered and none of the excluding ones; if parallel
        // events are listed, at least one of them must be triggered.
        return m_Info.preQuestions.TrueForAll(a => questionM.isTiggerQuestion(a))
            && !m_Info.repelQuestions.Exists(a => questionM.isTiggerQuestion(a))
            && (m_Info.paraPreQuestions.Count == 0 || m_Info.paraPreQuestions.Exists(a => questionM.isTiggerQuestion(a)));
    }
}
