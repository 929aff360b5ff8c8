/*
 * Lists lightning bolt animation modes: none, random, loop or ping-pong.
 */
namespace DigitalRuby.LightningBolt
{
    public enum LightningBoltAnimationMode
    {
        None,
        Random,
        Loop,
        PingPong
    }
}
