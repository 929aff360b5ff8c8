/*
 * Singleton holding the isMoveCloud switch that each Cloud reads in its Update. At start it moves
 * every listed cloud to its top height, and Update only counts waitTimeMove down.
 */
using SkyGameKit;
using System.Collections.Generic;
using UnityEngine;

public class CloudManager : SgkSingleton<CloudManager>
{
    public bool isMoveCloud;

    public List<Cloud> cloudList;

    public float waitTimeMove = 1;

	// Use this for initialization
	void Start () {
        foreach (Cloud cl in cloudList)
        {
            cl.transform.position = new Vector3(cl.transform.position.x, cl.top, cl.transform.position.z);
        }
	}

    // Update is called once per frame
    void Update()
    {
        if (!isMoveCloud || cloudList.Count <= 0)
            return;
        if (waitTimeMove >= 0)
        {
            waitTimeMove -= Time.deltaTime;
            return;
        }
    }
}
