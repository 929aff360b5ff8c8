/*
 * On enable, spawns countBody pooled segments in a chain: the first follows this object and each
 * later one follows the segment before it. Update moves the segments each frame, and disable
 * recycles them.
 */
using System.Collections.Generic;
using ItchyOwl.ObjectPooling;
using UnityEngine;

public class SnakeParent : MonoBehaviour
{
    public GameObject bodyPrefab;
    public List<SnakeBody> snakeBody;
    public int countBody = 8;

    private void OnEnable()
    {
        for (int i = 0; i < countBody; i++)
        {
            GameObject gb = GameObjectPooler.Spawn(bodyPrefab); 
            var body = gb.GetComponent<SnakeBody>();
            // The chain indices assume the list is empty on enable, which OnDisable ensures by
            // clearing it.
            snakeBody.Add(body);

            if (i == 0)
            {
                body.m_targetTransform = this.gameObject;
            }
            else if (i >= 1)
            {
                body.m_targetTransform = snakeBody[i - 1].gameObject;
            }
        }
    }
    private void OnDisable()
    {
        // Both loops use countBody, so changing it while enabled makes recycling disagree with the
        // list size.
        for (int i = 0; i < countBody; i++)
        {
            snakeBody[i].m_targetTransform = null;
            GameObjectPooler.Recycle(snakeBody[i].gameObject);
        }
        snakeBody.Clear();
    }

    void Update()
    {
        foreach (var body in snakeBody) body.UpdateMoving();
    }
}
