/*
 * Loads the role and achievement tables from XML text assets in Resources, and copies them row by
 * row into parallel runtime arrays on demand. Start publishes the static self and then fills
 * roleconfig and achievementconfig. InitRoleData and InitAchievementData size their arrays from
 * those configs, so they need Start to have run first, or they fail on a null array.
 * InitAchievementData also asks AchievementController.self to show each entry as soon as it is
 * copied.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;
using System.IO;

/// <summary>
/// XmlSerializer maps each public field to a child element of the same name, and by default it
/// reads a RoleConfig[] from an ArrayOfRoleConfig root element.
/// </summary>
public class RoleConfig
{
	public int roleId;
	public string roleName;  
	public int roleDamage;
	public int roleBlood;
	public int roleBuyGold;
	public int roleBuyDiamond;
	public int roleSkill;
	public int roleFightAbi;
}

/// <summary>
/// This has the same fields as RoleConfig and holds the runtime copy that GetRoleData fills.
/// </summary>
public class RoleData
{
	public int roleId;
	public string roleName;  
	public int roleDamage;
	public int roleBlood;
	public int roleBuyGold;
	public int roleBuyDiamond;
	public int roleSkill;
	public int roleFightAbi;
}

public class AchievementConfig
{
	public int achievementId;
	public int primaryExpCard;
	public int middleExpCard;
	public int advanceExpCard;
	public int primaryTrainCard;
	public int middleTrainCard;
	public int advanceTrainCard;
	public int rewardGold;
	public int rewardDiamond;
}

public class AchievementData
{
	public int achievementId;
	public int primaryExpCard;
	public int middleExpCard;
	public int advanceExpCard;
	public int primaryTrainCard;
	public int middleTrainCard;
	public int advanceTrainCard;
	public int rewardGold;
	public int rewardDiamond;
}

public class RoleDataManager : MonoBehaviour {

	/// <summary>
	/// This is assigned in Start and not in Awake, so other scripts cannot rely on it during their
	/// own Awake.
	/// </summary>
	public static RoleDataManager self;

	public RoleConfig[]roleconfig;
	public RoleData[]roledata;


	public AchievementConfig[]achievementconfig;
	public AchievementData[]achievementdata;


	void Awake () {

	}
	void Start () {
		self=this;
		InitRoleConfig ();

		InitAchievementConfig ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}


	public void InitRoleConfig()
	{
		XmlSerializer xs = new XmlSerializer(typeof(RoleConfig[]));
		// If no asset named RoleConfig exists, tx is null and the next line throws.
		TextAsset tx = (TextAsset)Resources.Load("RoleConfig") as TextAsset;  
		// The asset text is turned back into UTF-8 bytes so that XmlSerializer can read it as a
		// stream.
		byte[] data = Encoding.UTF8.GetBytes(tx.text);
		MemoryStream uf = new MemoryStream(data);  
		roleconfig = (RoleConfig[])xs.Deserialize(uf);
		uf.Close();  
	}

	public void InitAchievementConfig()
	{
		XmlSerializer xs = new XmlSerializer(typeof(AchievementConfig[]));
		TextAsset tx = (TextAsset)Resources.Load("AchievementConfig") as TextAsset;  
		byte[] data = Encoding.UTF8.GetBytes(tx.text);
		MemoryStream uf = new MemoryStream(data);  
		achievementconfig = (AchievementConfig[])xs.Deserialize(uf);
		uf.Close();  
	}


	public void InitRoleData()
	{
		// Row i of roledata mirrors row i of roleconfig, so both arrays have the same length.
		roledata=new RoleData[roleconfig.Length];
		for(int i=0;i<roledata.Length;i++)
		{
			roledata[i]=new RoleData();
			GetRoleData(i);
		}
	}

	public void InitAchievementData()
	{
		achievementdata=new AchievementData[achievementconfig.Length];
		for (int i = 0; i < achievementdata.Length; i++)
		{
			achievementdata[i]= new AchievementData();
			GetAchievementData(i);
			// AchievementController.self must already be set, because each entry is shown as soon
			// as it is copied.
			AchievementController.self.AchievementInterfaceShowInfo(i);
		}
	}

	
	/// <summary>
	/// roleid is an array index, not the roleId field, and it must be below roleconfig.Length.
	/// </summary>
	public void GetRoleData(int roleid)
	{
		roledata[roleid].roleName=roleconfig[roleid].roleName;
		roledata[roleid].roleDamage=roleconfig[roleid].roleDamage;
		roledata[roleid].roleBlood=roleconfig[roleid].roleBlood;
		roledata[roleid].roleBuyGold=roleconfig[roleid].roleBuyGold;
		roledata[roleid].roleBuyDiamond=roleconfig[roleid].roleBuyDiamond;
		roledata[roleid].roleSkill=roleconfig[roleid].roleSkill;
		roledata[roleid].roleFightAbi=roleconfig[roleid].roleFightAbi;
	}

	public void GetAchievementData(int achievementid)
	{
		achievementdata[achievementid].primaryExpCard=achievementconfig[achievementid].primaryExpCard;
		achievementdata[achievementid].middleExpCard=achievementconfig[achievementid].middleExpCard;
		achievementdata[achievementid].advanceExpCard=achievementconfig[achievementid].advanceExpCard;
		achievementdata[achievementid].primaryTrainCard=achievementconfig[achievementid].primaryTrainCard;
		achievementdata[achievementid].middleTrainCard=achievementconfig[achievementid].middleTrainCard;
		achievementdata[achievementid].advanceTrainCard=achievementconfig[achievementid].advanceTrainCard;
		achievementdata[achievementid].rewardGold=achievementconfig[achievementid].rewardGold;
		achievementdata[achievementid].rewardDiamond=achievementconfig[achievementid].rewardDiamond;
	}
	
}
