using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns the cutscene actors: each start point (ActionStartPointInfo) names the object to create,
/// and its ActionMove then schedules the next start point through GenerateNextObject.
/// </summary>
public class ActionManager : MonoBehaviour
{
    public static ActionManager instance;

    public Transform m_firstObjectInfo; // start point of the stage's first actor

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StartCoroutine(GenerateNextObject(0, m_firstObjectInfo));
    }

    public IEnumerator GenerateNextObject(float time, Transform t)
    {
        yield return new WaitForSeconds(time);
        ActionStartPointInfo info = t.GetComponent<ActionStartPointInfo>();
        GameObject go = Instantiate(info.m_iObject, t.position, t.rotation) as GameObject;
        // SetInfo must come before the actor's Start, which runs on its first frame.
        ActionMove move = go.GetComponent<ActionMove>();
        if (move == null)
        {
            move = go.AddComponent<ActionMove>();
        }
        move.SetInfo(t);
    }
}
