/*
 * Names the three axes X, Y and Z as integers 0 to 2.
 */
using System;

[System.Serializable]
public enum ConstraintAxis : int { X = 0, Y = 1, Z = 2, }
