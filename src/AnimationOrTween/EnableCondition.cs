/*
 * Whether to do nothing, or to enable the target and then play it.
 */
namespace AnimationOrTween {
public enum EnableCondition {
  DoNothing = 0,
  EnableThenPlay = 1,
}
}
