using UnityEngine;
using System.Xml.Serialization;
using System.Text;
using System.IO;

/// <summary>
/// Holds the level table. self is set in Awake because UIManager.Start calls InitLevelData and
/// later pages read leveldata.
/// </summary>
public class LevelDataManager : MonoBehaviour {

	public static LevelDataManager self;

	public LevelConfig[]levelconfig;
	public LevelData[]leveldata;

	void Awake () {
		self=this;
	}

	/// <summary>
	/// Reads the bundled LevelConfig XML the way RoleDataManager reads RoleConfig, then copies each
	/// entry into a new LevelData; leveldata is indexed by position, which equals the level id.
	/// </summary>
	public void InitLevelData()
	{
		XmlSerializer xs = new XmlSerializer(typeof(LevelConfig[]));
		TextAsset tx = (TextAsset)Resources.Load("LevelConfig") as TextAsset;  
		byte[] data = Encoding.UTF8.GetBytes(tx.text);
		MemoryStream uf = new MemoryStream(data);  
		levelconfig = (LevelConfig[])xs.Deserialize(uf);
		uf.Close();  

		leveldata=new LevelData[levelconfig.Length];
		for(int i=0;i<leveldata.Length;i++)
		{
			leveldata[i]=new LevelData();
			leveldata[i].id=levelconfig[i].id;
			leveldata[i].levelType=levelconfig[i].levelType;
			leveldata[i].recommendGunId=levelconfig[i].recommendGunId;
			leveldata[i].simplelevelExp=levelconfig[i].simplelevelExp;
			leveldata[i].nightmarelevelExp=levelconfig[i].nightmarelevelExp;
			leveldata[i].simplelevelGold=levelconfig[i].simplelevelGold;
			leveldata[i].nightmarelevelGold=levelconfig[i].nightmarelevelGold;
			leveldata[i].primaryExpCard=levelconfig[i].primaryExpCard;
			leveldata[i].middleExpCard=levelconfig[i].middleExpCard;
			leveldata[i].advanceExpCard=levelconfig[i].advanceExpCard;
			leveldata[i].primaryTrainCard=levelconfig[i].primaryTrainCard;
			leveldata[i].middleTrainCard=levelconfig[i].middleTrainCard;
			leveldata[i].advanceTrainCard=levelconfig[i].advanceTrainCard;
		}
	}
}
