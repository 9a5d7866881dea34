/*
 * Finds where a saved map fits onto the current map and copies the saved cells in. CompareMaps
 * tries every shift that overlaps the two maps and scores each one with CompareMapOffset, which
 * counts cells that agree on their first three layers into a MapCompare. It keeps a shift only if
 * that shift is valid and not tied at 100% with another. The offset found is then passed to
 * MergeMap, which uses the same rule (current position = saved position + offset), so a compare
 * and a merge with one offset line up.
 */
using Common.Utility;
using RenmeFen.ServerInterface.Managers.MapManagement;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenmeFen.DockClient.Core.MapObjectUtility
{
    public static class MapObjectMerger
    {
        /// <summary>
        /// Score of one overlay, filled in by CompareMapOffset, where totalCount = bothNull +
        /// oneNull + checkedCells and checkedCells = matchedCells + mismatched.
        /// </summary>
        public class MapCompare
        {
            public int offsetX = 0;   // Ofset must matches with currentMap
            public int offsetY = 0;
            public int totalCount = 0;
            public int bothNull = 0;
            public int oneNull = 0;
            public int validSaved = 0;
            public int validCurrent = 0;
            public int checkedCells = 0;
            public int matchedCells = 0;
            public int mismatched = 0;
            public int pairmatch = 0;
            /// <summary>
            /// Example: 18 matched of 20 checked gives 90%, just enough for IsValid; the other two
            /// percentages tell how much of each map's present cells fell in the overlap.
            /// </summary>
            public float matchedPercent { get { return matchedCells / (float)checkedCells * 100f; } }
            public float savedPercent { get { return checkedCells / (float)validSaved * 100f; } }
            public float currentPercent { get { return checkedCells / (float)validCurrent * 100f; } }
            /// <summary>
            /// Only pairs where both faces are nonzero are listed; a difference against face 0
            /// still makes the cell mismatched but is not recorded here.
            /// </summary>
            public List<Tuple<uint, uint>> facemismatches = new List<Tuple<uint, uint>>();
            /// <summary>
            /// Replaced at the end of CompareMapOffset by the sorted, distinct, nonzero faces seen
            /// on the compared layers of either map.
            /// </summary>
            public List<uint> searchedFaces = new List<uint>();
            public int UniqueFaces => searchedFaces.Count;

            /// <summary>
            /// Thresholds for IsValid: a score with 14 checked cells fails even at 100% matched, as
            /// does one where fewer than 5 distinct faces were seen, so small or plain overlaps
            /// can't win.
            /// </summary>
            private int ValidMatchPercent = 90;
            private int ValidChecked = 15;
            private int ValidUniqueFaces = 5;

            public bool IsValid => matchedPercent >= ValidMatchPercent && checkedCells >= ValidChecked && UniqueFaces >= ValidUniqueFaces;
            public override string ToString()
            {
                return $"{offsetX} x {offsetY} ->" +
                    $" IsValid:{IsValid}" +
                    $" Checked:{checkedCells}" +
                    $" Matched:{matchedCells} ({matchedPercent:F2}%)" +
                    $" UniqueFaces:{UniqueFaces}" +
                    $" UsedPairs:{pairmatch}" +
                    $" CheckedInCurrent: {checkedCells}/{validCurrent} ({currentPercent:F2}%)" +
                    $" CheckedInSaved: {checkedCells}/{validSaved} ({savedPercent:F2}%)"
                    ;
            }
        }

        public static bool CompareMaps(MapObject currentMap, MapObject savedMap, out int offsetX, out int offsetY)
        {
            // Each candidate offset gets its own score. The scan starts with saved's MaxX column
            // over current's MinX (the same for Y, reset for every X) and moves one cell at a
            // time, Width + Width - 1 steps per axis; widths 3 and 4, for example, give 6 X
            // offsets.
            List<MapCompare> list = new List<MapCompare>();
            offsetX = currentMap.MinX - savedMap.MaxX;
            offsetY = 0;
            for (int ix = 0; ix < savedMap.Width + currentMap.Width - 1; ix++)
            {
                offsetY = currentMap.MinY - savedMap.MaxY;
                for (int iy = 0; iy < savedMap.Height + currentMap.Height - 1; iy++)
                {
                    list.Add(CompareMapOffset(currentMap, savedMap, offsetX, offsetY));
                    offsetY += 1;
                }
                offsetX += 1;
            }
            // Best first: highest match percentage, with ties broken by more checked cells;
            // offsets with no matched cell are dropped.
            List<MapCompare> ordered = list.Where(x => x.matchedCells > 0).OrderByDescending(x => x.matchedPercent).ThenByDescending(x => x.checkedCells).ToList();

            if (ordered.Count == 0)
            {
                return false;
            }

            // Only the top two are checked, so one perfect fit followed by a weaker one still goes
            // through.
            if (ordered.Count > 1 && ordered[0].IsValid && ordered[0].matchedPercent == 100 && ordered[1].IsValid && ordered[1].matchedPercent == 100)
            {
                return false; // More results, return no result, need more human interaction
            }

            // A higher-ranked but invalid offset, such as 100% over few cells, is passed over for
            // the first valid one below it. On any false return the outs hold where the scan
            // stopped, not a match.
            MapCompare match = ordered.FirstOrDefault(x => x.IsValid);
            if (match == null)
            {
                return false;
            }

            offsetX = match.offsetX;
            offsetY = match.offsetY;

            return true;
        }

        /// <summary>
        /// Overlays saved onto current at the given offset: a saved cell is compared with the current
        /// cell at its world position plus the offset, where MergeMap would place it.
        /// </summary>
        public static MapCompare CompareMapOffset(MapObject currentMap, MapObject savedMap, int offsetX, int offsetY)
        {
            // These face pairs are treated as equal in either order. A cell whose first differing
            // face is such a pair counts as matched, and its remaining layers are not compared.
            List<Tuple<int, int>> alowedMismatches = new List<Tuple<int, int>>()
            {
                // Signboarded abandoned lab (mountainside3_51x26.map) has sharp edge polution
                { 2119, 2118 },
                { 4647, 2118 },
                { 2119, 4647 },
            };

            MapCompare result = new MapCompare()
            {
                offsetX = offsetX,
                offsetY = offsetY
            };

            List<uint> faces = new List<uint>();

            for (int ix = 0; ix < savedMap.Width; ix++)
            {
                for (int iy = 0; iy < savedMap.Height; iy++)
                {
                    result.totalCount += 1;
                    // Cells are addressed by world coordinates. The current cell is looked up at
                    // the saved position plus the offset, and null is treated as no cell.
                    MapCell savedCell = savedMap.GetCell(savedMap.MinX + ix, savedMap.MinY + iy);
                    MapCell currentCell = currentMap.GetCell(savedMap.MinX + ix + offsetX, savedMap.MinY + iy + offsetY);
                    if (currentCell == null && savedCell == null)
                    {
                        result.bothNull += 1;
                        continue;
                    }
                    // Presence is counted only inside saved's rectangle, so validCurrent covers
                    // just the overlapped part of the current map.
                    if (currentCell != null) result.validCurrent += 1;
                    if (savedCell != null) result.validSaved += 1;

                    if (currentCell == null || savedCell == null)
                    {
                        result.oneNull += 1;
                        continue;
                    }

                    result.checkedCells += 1;

                    bool same = true;
                    // Layers 0 to 2 must each agree on animation flag, smooth level and face, in
                    // that order; the first layer that differs ends the check.
                    for (int i = 0; i < 3; i++)
                    {
                        // We need match animations
                        if (currentCell.Layers[i].IsAnimation != savedCell.Layers[i].IsAnimation)
                        {
                            same = false;
                            break;
                        }
                        // We need match smooth level
                        if (currentCell.Layers[i].SmoothLevel != savedCell.Layers[i].SmoothLevel)
                        {
                            same = false;
                            break;
                        }
                        // We might ignore mismatches of specified pairs...
                        faces.Add(currentCell.Layers[i].Face);
                        faces.Add(savedCell.Layers[i].Face);
                        if (currentCell.Layers[i].Face != savedCell.Layers[i].Face)
                        {
                            // Comparison faces and mismatches pairs (for alowed mismatches)
                            bool found = false;
                            foreach (var check in alowedMismatches)
                            {
                                if (currentCell.Layers[i].Face == check.Item1 && savedCell.Layers[i].Face == check.Item2 ||
                                    currentCell.Layers[i].Face == check.Item2 && savedCell.Layers[i].Face == check.Item1)
                                {
                                    result.pairmatch += 1;
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                            {
                                break;
                            }
                            // Mismatched faces
                            if (currentCell.Layers[i].Face != 0 && savedCell.Layers[i].Face != 0)
                            {
                                result.facemismatches.Add(new Tuple<uint, uint>(currentCell.Layers[i].Face, savedCell.Layers[i].Face));
                            }
                            same = false;
                            break;
                        }
                    }

                    if (same)
                    {
                        result.matchedCells += 1;
                    }
                    else
                    {
                        result.mismatched += 1;
                    }
                }
            }

            // Get (and order) all faces (except no faces)
            result.searchedFaces = faces.OrderBy(x => x).Distinct().Where(x => x != 0).ToList();

            return result;
        }

        public static bool MergeMap(MapObject currentMap, MapObject savedMap, int offsetX, int offsetY)
        {
            // Saved cells are added only where the current map has no cell at the shifted
            // position, so existing current cells are never overwritten; the method always returns
            // true.
            foreach (MapCell savedCell in savedMap.Cells)
            {
                // Same shift as in CompareMapOffset: a saved cell at world (10, 4) with offset
                // (-3, 2) goes to (7, 6).
                int newX = savedCell.WorldX + offsetX;
                int newY = savedCell.WorldY + offsetY;

                if (currentMap.GetCell(newX, newY) == null)
                {
                    // Create newCell from saved cell (add offset)
                    MapCell newCell = savedCell.SaveCell();
                    newCell.WorldX = newX;
                    newCell.WorldY = newY;
                    currentMap.SetCell(newCell);
                }
            }

            return true;
        }

    }
}
