/*
 * Names three pages, GAMEOVER, SERVERSCORE and SUBMIT, as integers 0 to 2.
 */
using System;

[System.Serializable]
public enum Page : int { GAMEOVER = 0, SERVERSCORE = 1, SUBMIT = 2, }
