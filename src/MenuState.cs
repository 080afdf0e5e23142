/// <summary>
/// Four phases of a menu that animates between closed and opened.
/// </summary>
enum MenuState { CLOSED, OPENING, OPENED, CLOSING }
