using UnityEngine;

//将一次性显示多个UI物体的脚本
public class ObjectThing : MonoBehaviour{

    //要显示的物体
    public GameObject[] m_object;


}
