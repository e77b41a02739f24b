using UnityEngine;
using System.Xml.Serialization;
using System.Text;
using System.IO;

/// <summary>
/// Holds the gun table. self is set in Awake because UIManager.Start calls InitGunData and then
/// reads gundata.
/// </summary>
public class GunDataManager : MonoBehaviour {

	public static GunDataManager self;

	public GunConfig[]gunconfig;
	public GunData[]gundata;

	void Awake () {
		self=this;
	}

	/// <summary>
	/// Reads the bundled GunConfig XML the way RoleDataManager reads RoleConfig, then copies each
	/// entry into a new GunData, so gundata has one entry per config entry, in file order.
	/// </summary>
	public void InitGunData()
	{
		XmlSerializer xs = new XmlSerializer(typeof(GunConfig[]));
		TextAsset tx = (TextAsset)Resources.Load("GunConfig") as TextAsset;  
		byte[] data = Encoding.UTF8.GetBytes(tx.text);
		MemoryStream uf = new MemoryStream(data);  
		gunconfig = (GunConfig[])xs.Deserialize(uf);
		uf.Close();  

		gundata=new GunData[gunconfig.Length];
		for(int i=0;i<gundata.Length;i++)
		{
			gundata[i]=new GunData();
			gundata[i].gunId=gunconfig[i].gunId;
			gundata[i].gunName=gunconfig[i].gunName;
			gundata[i].gunType=gunconfig[i].gunType;
			gundata[i].gunFireMode=gunconfig[i].gunFireMode;
			gundata[i].gunDamage=gunconfig[i].gunDamage;
			gundata[i].gunBullets=gunconfig[i].gunBullets;
			gundata[i].gunReloadTime=gunconfig[i].gunReloadTime;
			gundata[i].gunSpeed=gunconfig[i].gunSpeed;
			gundata[i].gunPenetration=gunconfig[i].gunPenetration;
			gundata[i].gunCRI=gunconfig[i].gunCRI;
			gundata[i].gunRecoil=gunconfig[i].gunRecoil;
			gundata[i].gunPrecise=gunconfig[i].gunPrecise;
			gundata[i].gunBuyGold=gunconfig[i].gunBuyGold;
			gundata[i].gunBuyDiamond=gunconfig[i].gunBuyDiamond;
			gundata[i].gunPriority=gunconfig[i].gunPriority;
			gundata[i].gunFire=gunconfig[i].gunFire;
		}
	}
}
