/*
 * Finds how a saved map lines up with the current map and copies saved cells into it. CompareMaps
 * tries a grid of offsets and scores each one with CompareMapOffset by comparing the layers of
 * overlapping cells. It accepts the best-ranked offset that passes MapCompare.IsValid. MergeMap
 * then adds saved cells, shifted by that offset, only where the current map has none. Scoring and
 * merging shift saved world coordinates the same way, so an offset from CompareMaps can be passed
 * straight to MergeMap.
 */
using Common.Utility;
using RenmeFen.ServerInterface.Managers.MapManagement;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Crossfire.MapObjectUtility {
	public static class MapObjectMerger {
		/// <summary>
		/// Per-offset tallies filled in by CompareMapOffset. The percentages are computed on each
		/// read and give NaN or infinity when their divisor is zero.
		/// </summary>
		public class MapCompare {
			public int offsetX;
			public int offsetY;
			public int totalCount = 0;
			public int bothNull = 0;
			public int oneNull = 0;
			public int validSaved = 0;
			public int validCurrent = 0;
			public int checkedCells = 0;
			public int matchedCells = 0;
			public int mismatched = 0;
			public int pairmatch = 0;
			public List<Tuple<int, int>> facemismatches = new List<Tuple<int, int>>();
			public float matchedPercent { get { return ((float)matchedCells / checkedCells) * 100; } }
			public float savedPercent { get { return ((float)checkedCells / validSaved) * 100; } }
			public float currentPercent { get { return ((float)checkedCells / validCurrent) * 100; } }
			public List<int> searchedFaces = new List<int>();
			public int UniqueFaces { get { return searchedFaces.Count; } }

			private int ValidMatchPercent = 90;
			private int ValidChecked = 15;
			private int ValidUniqueFaces = 5;

			/// <summary>
			/// Needs at least 90% matched, at least 15 compared cells and at least 5 distinct
			/// faces. For example, 18 of 20 matched is 90%, which is valid if the overlap shows 5
			/// faces.
			/// </summary>
			public bool IsValid {
				get {
					return matchedPercent >= ValidMatchPercent && checkedCells >= ValidChecked && UniqueFaces >= ValidUniqueFaces;
				}
			}

			public override string ToString() {
				return $"{offsetX} x {offsetY} ->" +
					$" IsValid:{IsValid}" +
					$" Checked:{checkedCells}" +
					$" Matched:{matchedCells} ({matchedPercent:F2}%)" +
					$" UniqueFaces:{UniqueFaces}" +
					$" UsedPairs:{pairmatch}" +
					$" CheckedInCurrent: {checkedCells}/{validCurrent} ({currentPercent:F2}%)" +
					$" CheckedInSaved: {checkedCells}/{validSaved} ({savedPercent:F2}%)";
			}
		}

		public static bool CompareMaps(MapObject currentMap, MapObject savedMap, out int offsetX, out int offsetY) {
			List<MapCompare> Results = new List<MapCompare>();
			// The X loop starts where saved MaxX lands on current MinX and steps once per pass,
			// for savedWidth + currentWidth - 1 offsets. Widths 3 and 2 give 4 X offsets, and each
			// is tried against every Y offset built the same way.
			offsetX = currentMap.MinX - savedMap.MaxX;
			offsetY = 0;
			for (int x = 0; x < savedMap.Width + currentMap.Width - 1; x++) {
				offsetY = currentMap.MinY - savedMap.MaxY;
				for (int y = 0; y < savedMap.Height + currentMap.Height - 1; y++) {
					Results.Add(CompareMapOffset(currentMap, savedMap, offsetX, offsetY));
					offsetY++;
				}
				offsetX++;
			}

			// Offsets with no matched cell are dropped, which also removes every result whose
			// matchedPercent would be NaN. Ties on percent go to the offset that compared more
			// cells.
			List<MapCompare> Ranked = Results
				.Where(x => x.matchedCells > 0)
				.OrderByDescending(x => x.matchedPercent)
				.ThenByDescending(x => x.checkedCells)
				.ToList();

			if (Ranked.Count == 0)
				return false;

			// Two valid offsets that both reach 100% make the position ambiguous, so no offset is
			// accepted.
			if (Ranked.Count > 1 && Ranked[0].IsValid && Ranked[0].matchedPercent == 100 && Ranked[1].IsValid && Ranked[1].matchedPercent == 100)
				return false;

			// The first valid entry is used even when it is not the top-ranked one. On any false
			// return the out values hold whatever the loops left, not a usable offset.
			MapCompare Chosen = Ranked.FirstOrDefault(x => x.IsValid);
			if (Chosen == null)
				return false;

			offsetX = Chosen.offsetX;
			offsetY = Chosen.offsetY;

			foreach (var item in Chosen.facemismatches) {

			}

			return true;
		}

		/// <summary>
		/// Scores one offset by walking every saved cell and looking up the current cell at its world
		/// position shifted by the offset, where MergeMap would place it.
		/// </summary>
		public static MapCompare CompareMapOffset(MapObject currentMap, MapObject savedMap, int offsetX, int offsetY) {
			List<Tuple<int, int>> Replacements = new List<Tuple<int, int>>();
			// Face pairs that count as equal when found on the same layer, in either order.
			Replacements.Add(2119, 2118);
			Replacements.Add(4647, 2118);
			Replacements.Add(2119, 4647);

			MapCompare CompareResult = new MapCompare();
			CompareResult.offsetX = offsetX;
			CompareResult.offsetY = offsetY;
			var AllFaces = new List<int>();

			for (int x = 0; x < savedMap.Width; x++) {
				for (int y = 0; y < savedMap.Height; y++) {
					CompareResult.totalCount++;
					var saveCell = savedMap.GetCell(savedMap.MinX + x, savedMap.MinY + y);
					var curCell = currentMap.GetCell(savedMap.MinX + x + offsetX, savedMap.MinY + y + offsetY);

					// both null
					if (curCell == null && saveCell == null) {
						CompareResult.bothNull++;
						continue;
					}

					// one is null
					if (curCell != null)
						CompareResult.validCurrent++;
					if (saveCell != null)
						CompareResult.validSaved++;
					// validCurrent and validSaved are counted before this skip, so they include
					// cells present on only one side.
					if (curCell == null || saveCell == null) {
						CompareResult.oneNull++;
						continue;
					}


					// both not null
					CompareResult.checkedCells++;
					bool matched = true;
					// Only the first three layers are compared, so both cells need at least three.
					// A layer fails on a differing animation flag or smooth level before its faces
					// are recorded.
					for (int l = 0; l < 3; l++) {
						if (curCell.Layers[l].IsAnimation != saveCell.Layers[l].IsAnimation) {
							matched = false;
							break;
						}
						if (curCell.Layers[l].SmoothLevel != saveCell.Layers[l].SmoothLevel) {
							matched = false;
							break;
						}

						AllFaces.Add(curCell.Layers[l].Face);
						AllFaces.Add(saveCell.Layers[l].Face);
						// A listed pair ends the layer loop with matched still true, so the cell
						// counts as matched and its later layers are not compared.
						if (curCell.Layers[l].Face != saveCell.Layers[l].Face) {
							bool pairmatch = false;
							foreach (var pair in Replacements) {
								if ((curCell.Layers[l].Face == pair.Item1 && saveCell.Layers[l].Face == pair.Item2) ||
									(curCell.Layers[l].Face == pair.Item2 && saveCell.Layers[l].Face == pair.Item1)) {
									CompareResult.pairmatch++;
									pairmatch = true;
									break;
								}
							}
							if (pairmatch)
								break;

							// A face of 0 on either side is not recorded as a face mismatch, but
							// it still fails the cell.
							if (curCell.Layers[l].Face != 0 && saveCell.Layers[l].Face != 0) {
								CompareResult.facemismatches.Add(Tuple.Create(curCell.Layers[l].Face, saveCell.Layers[l].Face));
							}
							matched = false;
							break;
						}

					}

					if (matched) {
						CompareResult.matchedCells++;
					} else {
						CompareResult.mismatched++;
					}
				}
			}

			// Distinct positive faces from the layers reached above. This count backs the
			// UniqueFaces check.
			CompareResult.searchedFaces = AllFaces.OrderBy(x => x).Distinct().Where(x => x > 0).ToList();

			return CompareResult;
		}

		public static bool MergeMap(MapObject currentMap, MapObject savedMap, int offsetX, int offsetY) {
			// Cells already present at the shifted position are left untouched, so current data
			// wins over saved data. The method returns true in every case.
			foreach (var savedCell in savedMap.Cells) {
				int X = savedCell.WorldX + offsetX;
				int Y = savedCell.WorldY + offsetY;

				var ExistingCell = currentMap.GetCell(X, Y);
				if (ExistingCell != null)
					continue;

				var NewCell = savedCell.SaveCell();
				NewCell.WorldX = X;
				NewCell.WorldY = Y;
				currentMap.SetCell(NewCell);
			}

			return true;
		}
	}
}
