using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.ThunderAndLightning
{
    /// <summary>
    /// Describes how to handle lightning bolt quality setting
    /// </summary>
    public enum LightningBoltQualitySetting
    {
        /// <summary>
        /// Use the value provided in the script in the inspector
        /// </summary>
        UseScript,

        /// <summary>
        /// Use the limit provided by the quality setting
        /// </summary>
        LimitToQualitySetting
    }

    /// <summary>
    /// Describes how to interpret the camera mode value
    /// </summary>
    public enum CameraMode
    {
        /// <summary>
        /// Use Camera.orthographic and Camera.main to guess what camera settings are being used. Camera.main must be the target camera or it will not work right.
        /// </summary>
        Auto,

        /// <summary>
        /// Forces perspective camera mode. This should be your default setting, use orthographic options only for 2D games.
        /// If using this mode and orthographic camera, lightning probably will not show up at all.
        /// </summary>
        Perspective,

        /// <summary>
        /// Forces orthographic camera mode, with the orthographic plane facing the XY axis (Z Facing camera). This is mainly for 2D games.
        /// If using this mode and the camera is perspective, lightning probably will not show up at all.
        /// </summary>
        OrthographicXY,

        /// <summary>
        /// Forces orthographic camera mode, with the orthographic plane facing the XZ axis (Y Facing camera). This is mainly for 2D games.
        /// If using this mode and the camera is perspective, lightning probably will not show up at all.
        /// </summary>
        OrthographicXZ,

        /// <summary>
        /// Describes an unknown setup, should not use this
        /// </summary>
        Unknown
    }

    /// <summary>
    /// Describes the current state of the controller
    /// </summary>
    public enum LightningCustomTransformState
    {
        /// <summary>
        /// Indicates that the lightning bolt is initializing its properties. Do not modify lightning bolt properties during this callback.
        /// </summary>
        Started,

        /// <summary>
        /// Indicates that the lightning bolt is about to be generated. You can safely modify lightning bolt properties during this callback.
        /// </summary>
        Executing,

        /// <summary>
        /// Indicates the lightning script is about to call destroy. Do not modify lightning bolt properties after this event.
        /// </summary>
        Ended
    }

    /// <summary>
    /// Allows intercepting projectile lightning collisions and doing something when they happen
    /// </summary>
    public interface ICollisionHandler
    {
        /// <summary>
        /// Handle a lightning collision
        /// </summary>
        /// <param name="obj">GameObject that the lightning hit</param>
        /// <param name="collision">Collision information array</param>
        /// <param name="collisionCount">Number of valid collisions in the array</param>
        void HandleCollision(GameObject obj, List<ParticleCollisionEvent> collision, int collisionCount);
    }
}
