namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    /// <summary>
    /// Cut direction of a turning contour, as ContourPanelInputBase.GetSecondAxisFromMachineType
    /// compares it with the panel's CutDir. CutDir is now an OperationBase.ECuttingDirection, and
    /// nothing in the code says which of its values is the clockwise (left-side, right-hand
    /// tool) cut: clockWise keeps the first value, 0 (ECuttingDirection.Default), by number.
    /// </summary>
    public enum eCutDirection
    {
        clockWise = 0
    }
}
