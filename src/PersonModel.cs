/*
 * Loads three comma-separated tables from Resources into in-memory lists of people, movement paths
 * and role appearance entries, and answers lookups against them. InitModel runs the three loaders;
 * each one clears its list, splits the text into rows and cells, skips the first two rows and any
 * row whose first cell is not an integer, then parses the rest by column position. Other code
 * reaches the data through the static instance set in Awake, so lookups only return loaded entries
 * after InitModel has run. PersonSt is a struct, so a caller's edits reach PersonBank only when
 * passed back through ChangePersonData.
 */
using System.Collections.Generic;
using UnityEngine;

public class PersonModel : MonoBehaviour {
	static public PersonModel instance;
	/// <summary>
	/// Sets the length of PersonSt.Data, the row count of RoleParkInfo.PersonData and how many CSV
	/// cells both loaders read for them; the slots follow the PersonData enum order, so
	/// Data[(int)PersonData.Favor] is slot 2.
	/// </summary>
	public static int PersonDataCount = 4;
	public float CapaMax = 15;
	public float MoraleMax = 100;
	public float FavorMax = 100;
	public enum vocation { Opera, Design, Program, Draw, other };
	public enum PersonAction{Wait,Stand, Walk,SitDown,CrossRoad,WaitLight,Cat}
	public enum PersonData{Capa,Morale,Favor,cost}
	[System.Serializable]
	public struct PersonSt{
		public int index;
		public vocation profession;
		public string roleTitle;
		public string name;
		public int image;
		public RoleUIControl.RoleState roleState;
		public float CurrTime;
		public float NextTime;
		/// <summary>
		/// Holds PersonDataCount values read from columns 5 to 8 of the person row.
		/// </summary>
		public float[] Data;					 
		public List<EventHisSt> EventHisList;
	}
	[System.Serializable]
	public struct EventHisSt{
		public float WorldTime;
		public int EventIndex;
		public int Answer;
	}
		
	public List<PersonSt> PersonBank = new List<PersonSt>();
	private string PersonBankDataPath = "Config/PersonBank";

	public List<moveInfo> movePathBank = new List<moveInfo>();
	private string MovePathBankPathName = "Config/MovePathBank"; 

	private string RoleParkBankPathName = "Config/RoleParkBank"; 
	public List<RoleParkInfo> RoleParkBank = new List<RoleParkInfo>();
	public struct RoleParkInfo{	
		public int index;
		public float weight;
		public int roleIndex;
		public int movePathIndex;
		public string Plat;
		public float speed;
		public string Func;
		public float timeMin;
		public float timeMax;
		public float weekMin;
		public float weekMax;
		public float profitMin;
		public float profitMax;
		/// <summary>
		/// Each of the three lists is read from the row as a count cell followed by that many
		/// index/week pairs.
		/// </summary>
		public List<QuestionModel.tiggerType> preQuestions;
		public List<QuestionModel.tiggerType> repelQuestions;
		public List<QuestionModel.tiggerType> paraPreQuestions;
		/// <summary>
		/// Both arrays hold two consecutive cells per row, stored as [j,0] then [j,1]; limitData
		/// has QuestionModel.dataCount rows and PersonData has PersonDataCount rows.
		/// </summary>
		public float[,] limitData;
		public float[,] PersonData;
	}
	public enum moveResult{circle,Remove,Stop}
	public struct moveInfo{
		public int index;
		/// <summary>
		/// postionlist and ActionList are filled in step, so action k belongs to point k and both
		/// lists have the same length.
		/// </summary>
		public List<Vector2> postionlist;
		public List<PersonAction> ActionList;
		public moveResult Result ;
	}
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		
	}

	public void InitModel () {
		InitPersonBank();
		InitMovePathBank();
		InitRoleParkBank();
	}


//初始化人物库
	public void InitPersonBank () {
		bool isTest = false;
		if(isTest){
			Debug.Log("--InitPersonBank  Start----------------------");
		}
		// Clearing first makes a repeated call replace the list instead of appending duplicates.
		if(PersonBank.Count > 0)
			PersonBank.Clear();
		List<string[]> strline = new List<string[]>();
        TextAsset bindata = Resources.Load(PersonBankDataPath, typeof(TextAsset)) as TextAsset;
        if (!bindata) {
            Debug.Log("PersonBank file open failed");
            return;
        }
        // Rows must end with CRLF; text with bare LF endings stays one row, and only its first
        // cell is tested as an index.
        string[] data = bindata.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);		
		for (int i = 0; i < data.Length; i++){					
			strline.Add(data[i].Split(new char[] { ',' }));
		}
		// One struct is reused for every row, but each field is reassigned and Data and
		// EventHisList are newly allocated per row, so added entries do not share arrays.
		PersonSt newP = new PersonSt();
		// Starting at 2 skips two header rows; a blank trailing row splits to a single empty cell,
		// fails TryParse and is skipped.
		for(int i = 2;i < strline.Count;i++){ 
			int outInt;
			if(int.TryParse(strline[i][0], out outInt)){					
				newP.index = outInt;
				// Enum.Parse throws on a name not in vocation, which ends the load with only the
				// earlier rows kept.
				newP.profession = (vocation)System.Enum.Parse(typeof(vocation), strline[i][1]);
				newP.roleTitle = strline[i][2];
				newP.name = strline[i][3];
				newP.image = int.Parse(strline[i][4]);
				if(isTest){
					Debug.Log(string.Format("Person Index:{0}, Name:{1}, Image:{2}",
						newP.index,newP.name,newP.image));
				}				
				newP.Data = new float[PersonDataCount];
				// j runs from 5 to 8 when PersonDataCount is 4, so Data[0] comes from column 5 and
				// Data[3] from column 8.
				for(int j = 4+1; j < 4 +1 +PersonDataCount;j++){							
					newP.Data[j-(4+1)] = float.Parse(strline[i][j]);
				}
				// Every loaded person starts in Work with both timers at zero and an empty event
				// history.
				newP.roleState = RoleUIControl.RoleState.Work;
				newP.CurrTime = 0;
				newP.NextTime = 0;
				newP.EventHisList = new List<EventHisSt>();
				PersonBank.Add(newP);
			}

		}
		if(isTest){
			Debug.Log("PersonBank Count = " + PersonBank.Count);
		}
	}
	//获取指定身份
	public PersonSt GetPersonByIndex(int m_index){
		// List.Find returns default(PersonSt) on a miss, with index 0 and null name, Data and
		// EventHisList.
		PersonSt FoundPerson = PersonBank.Find(delegate(PersonSt Person) {	        
	        if (Person.index == m_index) {
	            return true;
	        }
	        return false;
		});	
		return FoundPerson;		
	}
	//获取指定名字
	public PersonSt GetPersonByName(string m_name){
		PersonSt FoundPerson = PersonBank.Find(delegate(PersonSt Person) {	        
	        if (Person.name == m_name) {
	            return true;
	        }
	        return false;
		});	
		return FoundPerson;		
	}
	/// <summary>
	/// Returns 0 when no name matches, the same value as a person whose index really is 0.
	/// </summary>
	public int GetIndexByName(string m_name){
		PersonSt FoundPerson = PersonBank.Find(delegate(PersonSt Person) {	        
	        if (Person.name == m_name) {
	            return true;
	        }
	        return false;
		});
		return FoundPerson.index;
	}
	/// <summary>
	/// Builds a new passer-by that is never added to PersonBank; index -1 keeps ChangePersonData
	/// from matching a loaded person unless one has index -1.
	/// </summary>
	public PersonSt GetRandPerson(){
		PersonSt PasserBy = new PersonSt();
		PasserBy.index = -1;
		PasserBy.profession = vocation.other;
		PasserBy.roleTitle = string.Empty;
		PasserBy.name = "路人";
		// Needs RoleModel.instance to be set before this is called.
		PasserBy.image = RoleModel.instance.GetRandomRoleIndex();
		PasserBy.Data = new float[PersonDataCount];
		PasserBy.Data[0] = 0;	//Capa
		PasserBy.Data[1] = 0;	//Morale
		PasserBy.Data[2] = 0;	//Favor
		PasserBy.Data[3] = 0;	//cost
		PasserBy.EventHisList = new List<EventHisSt>();
		return PasserBy;		
	}

//每个角色的移动路径设置(点，每个点的activity)
	public void InitMovePathBank () {
		bool isTest = false;
		if(isTest){
			Debug.Log("--InitMovePathBank  Start----------------------");
		}
		if(movePathBank.Count > 0)
			movePathBank.Clear();
		List<string[]> strline = new List<string[]>();
        TextAsset bindata = Resources.Load(MovePathBankPathName, typeof(TextAsset)) as TextAsset;
        if (!bindata) {
            Debug.Log("movePathBank file open failed");
            return;
        }
        string[] data = bindata.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);		
		for (int i = 0; i < data.Length; i++){					
			strline.Add(data[i].Split(new char[] { ',' }));
		}		
		// Same reuse pattern as the person loader: both lists are reallocated for every row.
		moveInfo newM = new moveInfo();
		for(int i = 2;i < strline.Count;i++){ 
			int outInt;
			if(int.TryParse(strline[i][0], out outInt)){					
				newM.index = outInt;
				if(isTest){
					Debug.Log("movePath index = " + outInt);
				}
				newM.Result = (moveResult)System.Enum.Parse(typeof(moveResult), strline[i][1]);
				
				// Column 2 gives the point count; each point then takes three cells: x, y and an
				// action name.
				int postionCount = int.Parse(strline[i][2]);
				
				newM.postionlist = new List<Vector2>();
				newM.ActionList = new List<PersonAction>();

				// With two points, point 0 reads x, y, action from columns 3, 4, 5 and point 1
				// from columns 6, 7, 8.
				int column = 3;
				for(int j = 0; j < postionCount; j++){							
					newM.postionlist.Add(new Vector2(
						float.Parse(strline[i][column]),
						float.Parse(strline[i][column+1])
					));
					column += 2;
					newM.ActionList.Add((PersonAction)System.Enum.Parse(typeof(PersonAction), strline[i][column]));
					column ++;
				}
				movePathBank.Add(newM);
			}
		}
		if(isTest){
			Debug.Log("movePathBank Count = " + movePathBank.Count);
		}		
	}
	//获取指定移动路径
	public moveInfo GetMoveInfoByIndex(int m_index){
		// A miss yields default(moveInfo) with index 0 and null lists.
		moveInfo FoundPath = movePathBank.Find(delegate(moveInfo movePath) {	        
	        if (movePath.index == m_index) {
	            return true;
	        }
	        return false;
		});	
		return FoundPath;		
	}
	//获取随机离场路径
	public moveInfo GetRandMoveInfo(){		
		List<moveInfo> RemoveList = new List<moveInfo>();
		foreach(var item in movePathBank){
			if(item.Result == moveResult.Remove){
				RemoveList.Add(item);
			}							
		}
		// The int overload excludes the upper bound; when no path has Result Remove the list is
		// empty and RemoveList[0] throws.
		int index = Random.Range(0,RemoveList.Count);
		return RemoveList[index];
	}



	//初始化角色出场库
	public void InitRoleParkBank () {
		bool isTest = false;
		if(isTest){
			Debug.Log("--InitRoleParkBank  Start----------------------");
		}
		if(RoleParkBank.Count > 0)
			RoleParkBank.Clear();
		List<string[]> strline = new List<string[]>();
        TextAsset bindata = Resources.Load(RoleParkBankPathName, typeof(TextAsset)) as TextAsset;
        if (!bindata) {
            Debug.Log("RoleParkBank file open failed");
            return;
        }
        string[] data = bindata.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);		
		for (int i = 0; i < data.Length; i++){					
			strline.Add(data[i].Split(new char[] { ',' }));
		}
		RoleParkInfo newP = new RoleParkInfo();
		for(int i = 2;i < strline.Count;i++){ 
			int outInt;
			if(int.TryParse(strline[i][0], out outInt)){					
				newP.index = outInt;
				newP.weight = float.Parse(strline[i][1]);
				newP.roleIndex = int.Parse(strline[i][2]);
				newP.Plat = strline[i][3];						
				// param is a column cursor: 0 index, 1 weight, 2 roleIndex, 3 Plat, 4-5 time, 6-7
				// week, then the PersonData pairs (8 to 15 with four slots), the limitData pairs,
				// profit, movePath, speed and Func.
				int param = 4;
				newP.timeMin = float.Parse(strline[i][param]);
				newP.timeMax = float.Parse(strline[i][param+1]);
				param += 2;
				newP.weekMin = float.Parse(strline[i][param]);
				newP.weekMax = float.Parse(strline[i][param+1]);
				param += 2;

				newP.PersonData = new float[PersonDataCount,2];
				for(int j = 0; j < PersonDataCount;j++){						
					newP.PersonData[j,0] = float.Parse(strline[i][param]);
					newP.PersonData[j,1] = float.Parse(strline[i][param+1]);
					param += 2;
				}
				// The number of cells read here depends on QuestionModel.dataCount, so it shifts
				// every column after it.
				newP.limitData = new float[QuestionModel.dataCount,2];
				for(int j = 0; j < QuestionModel.dataCount;j++){						
					newP.limitData[j,0] = float.Parse(strline[i][param]);
					newP.limitData[j,1] = float.Parse(strline[i][param+1]);
					param += 2;
				}

				newP.profitMin = float.Parse(strline[i][param]);
				newP.profitMax = float.Parse(strline[i][param+1]);
				param += 2;
				newP.movePathIndex = int.Parse(strline[i][param]);
				param += 1;
				newP.speed = float.Parse(strline[i][param]);
				param += 1;
				newP.Func = strline[i][param];
				param += 1;
				if(isTest){
					Debug.Log(string.Format("RolePath Index:{0}, Person;{1}, MovePath:{2}",
						newP.index,newP.roleIndex,newP.movePathIndex));
				}

				// With a count of 2, this reads the count cell and then four cells as two
				// index/week pairs before the next list's count.
				int mCount = int.Parse(strline[i][param]);
				param += 1;
				newP.preQuestions = new List<QuestionModel.tiggerType>();
				for(int j = 0; j < mCount;j++){	
					newP.preQuestions.Add(new QuestionModel.tiggerType{index = int.Parse(strline[i][param]),week = int.Parse(strline[i][param+1])})	;
					param += 2;
				}

				mCount = int.Parse(strline[i][param]);
				param += 1;
				newP.repelQuestions = new List<QuestionModel.tiggerType>();
				for(int j = 0; j < mCount;j++){						
					newP.repelQuestions.Add(new QuestionModel.tiggerType{index = int.Parse(strline[i][param]),week = int.Parse(strline[i][param+1])})	;
					param += 2;
				}

				mCount = int.Parse(strline[i][param]);
				param += 1;
				newP.paraPreQuestions = new List<QuestionModel.tiggerType>();
				for(int j = 0; j < mCount;j++){	
					newP.paraPreQuestions.Add(new QuestionModel.tiggerType{index = int.Parse(strline[i][param]),week = int.Parse(strline[i][param+1])})	;
					param += 2;
				}

				RoleParkBank.Add(newP);
			}

		}
		if(isTest){
			Debug.Log("RoleParkBank Count = " + RoleParkBank.Count);
		}
	}


//更改人物属性
	public void ChangePersonData(PersonSt m_Person){
		// Overwrites every entry whose index matches; with no match nothing is added, so changes
		// to a passer-by are dropped.
		for(int i=0;i < PersonBank.Count;i++){
			if(PersonBank[i].index == m_Person.index){
				PersonBank[i] = m_Person;
			}
		}
	}

}
