/// <summary>
/// Part kinds that slots and held parts compare to decide whether a part fits.
/// </summary>
public enum PCPartTypes { EMPTY, CPU, MEMORY, GRAPHICS, PSU, HEAT_SINK }
