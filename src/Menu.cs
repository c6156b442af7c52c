/*
 * Names six menu screens, MAIN through SIMULATION, as integers 0 to 5.
 */
using System;

[System.Serializable]
public enum Menu : int { MAIN = 0, NEWGAME = 1, HIGHSCORE = 2, OPTIONS = 3, BONUS = 4, SIMULATION = 5, }
