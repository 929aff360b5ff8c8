namespace SkyGameKit
{
    /// <summary>
    /// An enemy that a formation moves by tweens: the formation calls these hooks when the enemy
    /// holds or leaves a position in a shape, when a shape change completes, and when it picks
    /// this enemy.
    /// </summary>
    public class TweenEnemy : EnemyBehavior
    {
        protected virtual void Start()
        {
        }

        public virtual void OnHoldPositionEnd(int shapeIndex, string shapeName)
        {
        }

        public virtual void OnHoldPositionStart(int shapeIndex, string shapeName)
        {
        }

        public virtual void OnTransformShapeComplete(int shapeIndex, string shapeName)
        {
        }

        public virtual void OnChoosingMe()
        {
        }
    }
}
