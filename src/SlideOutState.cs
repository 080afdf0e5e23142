/// <summary>
/// Four phases of a panel that slides between hidden and visible.
/// </summary>
public enum SlideOutState { HIDDEN, SLIDING_IN, SLIDING_OUT, VISIBLE }
