/*
 * Menu page identifiers, and quality levels with explicit, non-sequential numeric values.
 */
using UnityEngine;

public enum Page {
    None = 0,
    Main = 1,
    Options = 2,
    Levels = 3,
    Reset = 4,
    Credits = 5,
    Help = 6
}

public enum Quality {
    Lowest = 100,
    Poor = 190,
    Low = 200,
    Medium = 210,
    High = 300,
    Highest = 500
}
