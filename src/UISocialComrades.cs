/*
 * Holds the looping scroll view that lists friends.
 */
using UnityEngine;

public class UISocialComrades : MonoBehaviour
{
    public ScrollLoopManager scrollViewListFriend;
}
