/*
 * Shows random texts from list as animated bullet-screen items spread over the child rows of
 * Panel. Start must run first: it gathers the rows and loads the item prefab and animator
 * controller from Resources. LoadBulletScreen places up to oneceCount texts per pass, then starts
 * itself again after shiftTime seconds. GetBullet reuses a queued object or instantiates a new
 * one. Pool, called by BulletNode, puts the text back into list and parks the object under
 * Panel/Pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class BulletScreen : MonoBehaviour
{
    public GameObject node;

    public int currentIndex = 0;

    public int oneceCount = 3;

    public float shiftTime = 2f;

    public List<Transform> nodelist;

    public List<string> list;

    public RuntimeAnimatorController anim;

    public bool close = true;

    private Queue<GameObject> queue = new Queue<GameObject>();

    private void Start()
    {
        anim = Resources.Load<RuntimeAnimatorController>("Animation/Bullet");
        nodelist = new List<Transform>();
        Transform tran = transform.Find("Panel");
        for (int i = 0; i < tran.childCount; i++)
        {
           nodelist.Add(tran.GetChild(i));
        }
        node = Resources.Load<GameObject>("Node");
    }

    public IEnumerator LoadBulletScreen()
    {
        // The loop stops early when list runs out, so a pass may place fewer than oneceCount
        // items.
        for (int i = 0; i <oneceCount && list.Count > 0; i++)
        {
            int index = UnityEngine.Random.Range(0, list.Count);
             Debug.Log(index + "+" +list.Count);
            string message = list[index];
            // The picked text is removed so it cannot repeat
            // until Pool adds it back.
            list.Remove(message);
            Transform row = nodelist[currentIndex];
           
            
                // Moves to the next row only when this row's newest item has fill cleared;
                // GetBullet wraps the index back to 0.
                if(row.childCount!=0)
                {
                    if (!row.GetChild(row.childCount - 1).GetComponent<BulletNode>().fill)
                        currentIndex++;
                }
                GameObject go = GetBullet();
                var text = go.GetComponent<Text>();
                text.text = message;
        }

        yield return new WaitForSeconds(shiftTime);
        StartCoroutine(LoadBulletScreen());
    }

    /// <summary>
    /// 获取弹幕原件
    /// </summary>
    /// <returns></returns>
    public GameObject GetBullet()
    {
        // Caps oneceCount at the row count so currentIndex always names a real row; for example, 5
        // with 3 rows becomes 3, and index 3 then wraps to 0.
        if (oneceCount > nodelist.Count)
            oneceCount = nodelist.Count;
        if (currentIndex >= oneceCount)
            currentIndex = 0;
        GameObject reslut = null;
        // Reuses a queued object only while more than one is waiting; otherwise a new one is made
        // under the current row.
        if (queue.Count > 1)
        {
            reslut = queue.Dequeue();
            reslut.transform.SetParent(nodelist[currentIndex]);
        }
        else
        {
            reslut = Instantiate(node, nodelist[currentIndex]);

        }
        reslut.GetComponent<Animator>().runtimeAnimatorController = anim;

        return reslut;

    }

    /// <summary>
    /// 回收弹幕原件
    /// </summary>
    /// <param name="go"></param>
    public void Pool(GameObject go)
    {
        Text txt = go.GetComponent<Text>();
        // Puts the shown text back into list so it can be picked again.
        list.Add(txt.text);
        txt.text = null;           
        go.GetComponent<Animator>().runtimeAnimatorController = null;
        queue.Enqueue(go);
        go.transform.SetParent(transform.Find("Panel/Pool"));


    }




    
}
