/*
 * Chooses one turn of moves for a single cell through the CellAI helper, issuing SetReturn,
 * SetTarget and CutDistance calls. All candidate lists are built before any decision. The incoming
 * attack-versus-supply count picks a branch, and the seed picks one of four tiers. In the upper
 * tiers a supply return may be issued, and then one target is tried in the order attack, enemy by
 * risk, neutral, ally. Every target also needs an available tentacle and an available count other
 * than 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI_Raddy_02 : IAIBase {
	public void GoAI(CellBase thisCell, CellAI ai){
		// Only the counts of these two incoming lists are used, to pick the top-level branch.
		List<Tentacler> targetToAttack = ai.FilterAttack(ai.GetAllTargetTo(thisCell));
		List<Tentacler> targetToSupply = ai.FilterSupply(ai.GetAllTargetTo(thisCell));
		List<Tentacler> all = ai.GetAllTentaclers(thisCell);
		List<Tentacler> allSupply = ai.FilterSupply(all);
		List<Tentacler> allAtkEnemy = ai.FilterExceptTribe(ai.FilterAttack(all),CellBase.Tribe.NEUTRALITY);
		List<Tentacler> allTargetEnemy = ai.FilterTargetTribe(all, CellBase.Tribe.NEUTRALITY);
		List<Tentacler> allSupEnemy = ai.FilterOnlyAttack(all);
		List<CellBase> supplyCells = ai.TentaclersToTargetCells(allSupply);
		// After this sort, supplyCells[0] is the cell whose risk is checked against the negative
		// return bars.
		ai.SortRisk(supplyCells, false);
		List<Tentacler> attackToAttack = ai.FilterOnlyAttack(targetToAttack);
		List<CellBase> atkToAtkCells = ai.TentaclersToCells(attackToAttack);
		// Reach is (seed - 5) * seed distance; seed 20 with seed distance 3 gives 45. These lists
		// are only read where the seed is above 5, so the limit there is positive.
		atkToAtkCells = ai.FilterReachable(thisCell,atkToAtkCells, (ai.GetSeed(thisCell)-5)*ai.GetSeedDistance(thisCell));
		List<CellBase> atkCells = ai.FilterExceptTribe(atkToAtkCells, CellBase.Tribe.FATTY);
		ai.SortDistance(thisCell,atkCells);
		// Enemy cells go through Difference with current targets, the reach filter, and Difference
		// with atkToAtkCells, then are ordered by SortRisk with true.
		List<CellBase> emptyCells = ai.Difference(ai.GetAllEnemyCells(thisCell), ai.GetAllTargets(thisCell));
		emptyCells = ai.FilterReachable(thisCell,emptyCells, (ai.GetSeed(thisCell)-5)*ai.GetSeedDistance(thisCell));
		emptyCells = ai.Difference(emptyCells,atkToAtkCells);
		ai.SortRisk(emptyCells, true);
		List<CellBase> neucells = ai.Difference(ai.GetAllNeuCells(), ai.GetAllTargets(thisCell));
		neucells = ai.FilterReachable(thisCell,neucells, (ai.GetSeed(thisCell)-5)*ai.GetSeedDistance(thisCell));
		ai.SortDistance(thisCell,neucells);	
		List<CellBase> ally = ai.Difference(ai.GetAllAlly(thisCell), ai.GetAllTargets(thisCell));
		// Allies use the shorter (seed - 10) * seed distance, for example 30 instead of 45.
		ally = ai.FilterReachable(thisCell,ally, (ai.GetSeed(thisCell)-10)*ai.GetSeedDistance(thisCell));
		ai.SortDistance(thisCell,ally);
		// Every SetTarget below needs ten to be non-null and this count to differ from 1, so a
		// count of 0 or 2 passes but 1 does not.
		int tentaclerCount = ai.GetAvaliableTentaclerCount(thisCell);
		Tentacler ten = ai.GetAvailableTentacler(thisCell);

		// The two conditions are complements; equal counts take this first branch.
		if(targetToAttack.Count <= targetToSupply.Count){
			// Seed tiers are below 1, 1 to 5 inclusive, above 5 up to 60, and above 60.
			if(ai.GetSeed(thisCell) < 1){
				ai.SetReturn(all);
			}else if(ai.GetSeed(thisCell)>= 1 && ai.GetSeed(thisCell) <= 5){
				if(allSupply.Count > 0){
					ai.SetReturn(allSupply);
				}else if(allTargetEnemy.Count > 0){
					ai.SetReturn(allTargetEnemy);
				}
			}else if(ai.GetSeed(thisCell) > 5 && ai.GetSeed(thisCell) <= 60){
				// && skips GetRisk when allSupply is empty. A return here is followed by the
				// target choice in the same call.
				if(allSupply.Count > 0 && ai.GetRisk(supplyCells[0]) < -1.5){
					ai.SetReturn(ai.GetTentacler(thisCell, supplyCells[0]));	
				}
				// Only the first matching candidate is targeted: attack, then enemy, then neutral,
				// then an ally with risk above 0.5.
				if(ten != null && tentaclerCount != 1 && atkCells.Count > 0){
					ai.SetTarget(thisCell,atkCells[0]);				
				}else if(ten != null && tentaclerCount != 1 && emptyCells.Count > 0){
					ai.SetTarget(thisCell,emptyCells[0]);				
				}else if(ten != null && tentaclerCount != 1 && neucells.Count > 0){
					ai.SetTarget(thisCell,neucells[0]);				
				}else if(ten != null && tentaclerCount != 1 && ally.Count > 0 && ai.GetRisk(ally[0]) > 0.5){
					ai.SetTarget(thisCell,ally[0]);				
				}
			}else if(ai.GetSeed(thisCell) > 60){
				// The top tier needs risk below -2 for a return, stricter than -1.5 in the middle
				// tier.
				if(allSupply.Count > 0 && ai.GetRisk(supplyCells[0]) < -2){ 
					ai.SetReturn(ai.GetTentacler(thisCell, supplyCells[0]));
				}
				// A LINKED attack tentacle whose target seed is under distance / seed distance + 5
				// is cut to distance - (target seed + 2) * seed distance. For example, distance
				// 30, seed distance 3 and target seed 4 give 4 < 15, so it is cut to 12.
				if(allSupEnemy.Count > 0){
					foreach(Tentacler t in allSupEnemy){
						if( ai.GetTentaclerState(t) == Tentacler.State.LINKED && ai.GetSeed(ai.GetTargetCell(t)) < (ai.GetTentaclerDistance(t)/ai.GetSeedDistance(thisCell)+5)){
							ai.CutDistance(t,ai.GetTentaclerDistance(t) -(ai.GetSeed(ai.GetTargetCell(t))+2)*ai.GetSeedDistance(thisCell));
						}
					}
				}
				// Same order as the middle tier, but an ally only needs risk above 0.
				if(ten != null && tentaclerCount != 1 && atkCells.Count > 0){
					ai.SetTarget(thisCell,atkCells[0]);				
				}else if(ten != null && tentaclerCount != 1 && emptyCells.Count > 0){
					ai.SetTarget(thisCell,emptyCells[0]);				
				}else if(ten != null && tentaclerCount != 1 && neucells.Count > 0){
					ai.SetTarget(thisCell,neucells[0]);				
				}else if(ten != null && tentaclerCount != 1 && ally.Count > 0 && ai.GetRisk(ally[0]) > 0){
					ai.SetTarget(thisCell,ally[0]);				
				}			
			}
		}else if(targetToAttack.Count > targetToSupply.Count){
			if(ai.GetSeed(thisCell) < 1){
				ai.SetReturn(all);
			}else if(ai.GetSeed(thisCell)>= 1 && ai.GetSeed(thisCell) <= 5){
				// Both lists are sent to SetReturn when either is non-empty; allSupEnemy is only
				// used when both are empty.
				if(allSupply.Count > 0 || allTargetEnemy.Count > 0){
					ai.SetReturn(allSupply);
					ai.SetReturn(allTargetEnemy);
				}else if(allSupEnemy.Count > 0){
					ai.SetReturn(allSupEnemy);
				}
			}else if(ai.GetSeed(thisCell) > 5 && ai.GetSeed(thisCell) <= 60){
				if(allSupply.Count > 0 && ai.GetRisk(supplyCells[0]) < -1){
					ai.SetReturn(ai.GetTentacler(thisCell, supplyCells[0]));		
				}
				if(ten != null && tentaclerCount != 1 && atkCells.Count > 0){
					ai.SetTarget(thisCell,atkCells[0]);				
				}else if(ten != null && tentaclerCount != 1 && emptyCells.Count > 0){
					ai.SetTarget(thisCell,emptyCells[0]);				
				}else if(ten != null && tentaclerCount != 1 && neucells.Count > 0){
					ai.SetTarget(thisCell,neucells[0]);				
				}else if(ten != null && tentaclerCount != 1 && ally.Count > 0 && ai.GetRisk(ally[0]) > 0.8){
					ai.SetTarget(thisCell,ally[0]);				
				}
			}else if(ai.GetSeed(thisCell) > 60){
				if(allSupply.Count > 0 && ai.GetRisk(supplyCells[0]) < -1.5){ 
					ai.SetReturn(ai.GetTentacler(thisCell, supplyCells[0]));
				}
				// Same cut rule and arithmetic as the first branch's top tier.
				if(allSupEnemy.Count > 0){
					foreach(Tentacler t in allSupEnemy){
						if( ai.GetTentaclerState(t) == Tentacler.State.LINKED && ai.GetSeed(ai.GetTargetCell(t)) < (ai.GetTentaclerDistance(t)/ai.GetSeedDistance(thisCell)+5)){
							ai.CutDistance(t,ai.GetTentaclerDistance(t) -(ai.GetSeed(ai.GetTargetCell(t))+2)*ai.GetSeedDistance(thisCell));					
						}
					}
				}
				// The order and the count guard are unchanged, and an ally needs risk above 0.5.
				if(ten != null && tentaclerCount != 1 && atkCells.Count > 0){
					ai.SetTarget(thisCell,atkCells[0]);				
				}else if(ten != null && tentaclerCount != 1 && emptyCells.Count > 0){
					ai.SetTarget(thisCell,emptyCells[0]);				
				}else if(ten != null && tentaclerCount != 1 && neucells.Count > 0){
					ai.SetTarget(thisCell,neucells[0]);				
				}else if(ten != null && tentaclerCount != 1 && ally.Count > 0 && ai.GetRisk(ally[0]) > 0.5){
					ai.SetTarget(thisCell,ally[0]);				
				}
			}
		}
	}
}
