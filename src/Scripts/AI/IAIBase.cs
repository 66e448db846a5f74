/*
 * Declares GoAI, which an AI runs with a cell and its CellAI.
 */
using UnityEngine;

public interface IAIBase {
	void GoAI(CellBase thisCell, CellAI ai);
}
