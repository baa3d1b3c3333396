/*
 * Once end is set, clears both flags and returns this object to the parent BulletScreen pool.
 */
using UnityEngine;

public class BulletNode : MonoBehaviour
{

    public bool end;

    public bool fill;

	private void Update () 
    {
        if(end==true)
        {
            end = false;
            fill = false;
            GetComponentInParent<BulletScreen>().Pool(gameObject);
        }
	}

}
