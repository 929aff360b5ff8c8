/// <summary>
/// Lists the enums for group transformations, easing motion curves and loop behaviour; each
/// defaults to its first member.
/// </summary>
public enum GroupTransformationType {
    Move, Rotation, Scale, Path, HoldPosition
}

public enum MotionType {
    Custom, Linear, EaseIn, EaseOut, EaseInOut,
    EaseInElastic, EaseOutElastic, EaseInOutElastic,
    EaseInBounce, EaseOutBounce, EaseInOutBounce
}

public enum TransformationLoopType {
    Restart, Yoyo, Random
}
