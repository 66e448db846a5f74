/*
 * Chooses one cell's moves for a pass from lists built and sorted through CellAI. It branches on
 * whether incoming attack tentaclers outnumber supply ones, and on the cell's seed. Its targets
 * lean to neutral cells first, then allies above a risk bar, then attackers outside the FATTY
 * tribe, then other enemies ordered by SortRisk. Seeds up to 5 only call SetReturn, and the middle
 * range may return one supply line before targeting. Only above seed 60 are linked tentaclers
 * checked for CutDistance.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI_Nuclia_01 : IAIBase
{
    #region Public Functions


    public void GoAI(CellBase thisCell, CellAI ai)
    {
        List<Tentacler> allJammed = ai.FilterAttack(ai.GetAllTargetTo(thisCell));
        List<Tentacler> allJammedSupply = ai.FilterSupply(ai.GetAllTargetTo(thisCell));
        List<Tentacler> tentaclers = ai.GetAllTentaclers(thisCell); //자신의 테츠
        List<Tentacler> tentaclersSupply = ai.FilterSupply(tentaclers);
        List<Tentacler> tentaclersAttack = ai.FilterExceptTribe(ai.FilterAttack(tentaclers), CellBase.Tribe.NEUTRALITY);
        List<Tentacler> tentaclersNotOccupied = ai.FilterTargetTribe(tentaclers, CellBase.Tribe.NEUTRALITY);
        List<Tentacler> tentaclersLinked = ai.FilterOnlyAttack(tentaclers); //연결된 테츠
        List<CellBase> risk = ai.TentaclersToTargetCells(tentaclersSupply);//자신의 보급땅
        ai.SortRisk(risk, false);//자신의 보급땅을 낮은 위험부터 정렬 낮은위험 긍정위험 

        List<Tentacler> onlyAttackAttack = ai.FilterOnlyAttack(allJammed);
        List<CellBase> enemyAttack = ai.TentaclersToCells(onlyAttackAttack);//때릴놈
        // The attack budget is seed - 5 steps: seed 20 with a step of 3 allows 45.
        enemyAttack = ai.FilterReachable(thisCell, enemyAttack, (ai.GetSeed(thisCell) - 5) * ai.GetSeedDistance(thisCell));//실제로 갈수있는 거리의 놈
        // FATTY attackers leave only the pick list. enemyAttack still holds them and is subtracted
        // from enemyOccupied below, so a reachable FATTY attacker lands in neither list.
        List<CellBase> enemyAttackNoFatty = ai.FilterExceptTribe(enemyAttack, CellBase.Tribe.FATTY);
        ai.SortDistance(thisCell, enemyAttackNoFatty); //가까운놈 소트 ( 뚱보제외 )

        List<CellBase> enemyOccupied = ai.Difference(ai.GetAllEnemyCells(thisCell), ai.GetAllTargets(thisCell));//전체에 소속되잇는 적틀 
        enemyOccupied = ai.FilterReachable(thisCell, enemyOccupied, (ai.GetSeed(thisCell) - 5) * ai.GetSeedDistance(thisCell));//도달가능거리
        // Taking out enemyAttack keeps enemyOccupied to enemies outside the attacker list; both
        // lists used the same seed - 5 budget.
        enemyOccupied = ai.Difference(enemyOccupied, enemyAttack);
        ai.SortRisk(enemyOccupied, true);//제일 많은놈부터 정렬
        List<CellBase> neuOccupied = ai.Difference(ai.GetAllNeuCells(), ai.GetAllTargets(thisCell));
        neuOccupied = ai.FilterReachable(thisCell, neuOccupied, (ai.GetSeed(thisCell) - 5) * ai.GetSeedDistance(thisCell));//도달가능거리
        ai.SortDistance(thisCell, neuOccupied);//가까운놈
        List<CellBase> allyOccupied = ai.Difference(ai.GetAllAlly(thisCell), ai.GetAllTargets(thisCell));
        // Allies use seed - 10 steps, for example 30 at seed 20 and step 3; at seed 10 or below
        // the budget is zero or negative.
        allyOccupied = ai.FilterReachable(thisCell, allyOccupied, (ai.GetSeed(thisCell) - 10) * ai.GetSeedDistance(thisCell));//도달가능거리
        ai.SortDistance(thisCell, allyOccupied);//가까운놈

        Tentacler t = ai.GetAvailableTentacler(thisCell);//비연결 테츠


        // The two top sides are complements and the four seed ranges cover every value, so exactly
        // one branch runs each pass.
        if (allJammed.Count <= allJammedSupply.Count)
        {
            //피공격이 보급보다 적거나 같을때

            if (ai.GetSeed(thisCell) < 1)
            {
                //시드가 1미만
                ai.SetReturn(tentaclers);
            }
            else if (ai.GetSeed(thisCell) >= 1 && ai.GetSeed(thisCell) <= 5)
            {
                //1이상 5이하
                if (tentaclersSupply.Count > 0)
                {
                    ai.SetReturn(tentaclersSupply);//회수
                }
                else if (tentaclersNotOccupied.Count > 0)
                {
                    ai.SetReturn(tentaclersNotOccupied);
                }
            }
            else if (ai.GetSeed(thisCell) > 5 && ai.GetSeed(thisCell) <= 60)
            {
                // The supply line to risk[0] is returned only below -1.5, and risk[0] is read only
                // when a supply tentacler exists.
                if (tentaclersSupply.Count > 0 && ai.GetRisk(risk[0]) < -1.5f)
                {
                    ai.SetReturn(ai.GetTentacler(thisCell, risk[0]));
                }



                //보급선에 위험이 있는지
                //공격에 걸리지 않은 점령지가 있는지
                //공격에 걸리지 않은 아군셀이 있는지
                //공격에 걸린 아군셀인지

                if (t != null && neuOccupied.Count > 0)
                {
                    // Neutral cells come first, then the nearest ally above risk 0.5, then
                    // non-FATTY attackers, then the first remaining enemy after SortRisk; only one
                    // of them becomes the target.
                    ai.SetTarget(thisCell, neuOccupied[0]);
                }
                else if (t != null && allyOccupied.Count > 0 && ai.GetRisk(allyOccupied[0]) > 0.5f)
                {
                    ai.SetTarget(thisCell, allyOccupied[0]);
                }
                else if (t != null && enemyAttackNoFatty.Count > 0)
                {
                    ai.SetTarget(thisCell, enemyAttackNoFatty[0]);
                }
                else if (t != null && enemyOccupied.Count > 0)
                {
                    ai.SetTarget(thisCell, enemyOccupied[0]);
                }




            }
            else if (ai.GetSeed(thisCell) > 60)
            {
                // Above seed 60 the bar is -2, stricter than the -1.5 of the middle range.
                if (tentaclersSupply.Count > 0 && ai.GetRisk(risk[0]) < -2)
                {
                    ai.SetReturn(ai.GetTentacler(thisCell, risk[0]));
                }

                if (tentaclersLinked.Count > 0)
                {
                    foreach (Tentacler each in tentaclersLinked)
                    {
                        // Cut test example: length 45 and step 3 give 15 + 5 = 20, so a target at
                        // seed 8 qualifies and CutDistance gets 45 - (8 + 2) * 3 = 15.
                        if (ai.GetTentaclerState(each) == Tentacler.State.LINKED && ai.GetSeed(ai.GetTargetCell(each)) < ((ai.GetTentaclerDistance(each) / ai.GetSeedDistance(thisCell)) + 5))
                        {
                            ai.CutDistance(each, ai.GetTentaclerDistance(each) - (ai.GetSeed(ai.GetTargetCell(each)) + 2) * ai.GetSeedDistance(thisCell));							
                        }
                    }
                }
                //보급선에 위험이 있는지
                //공격에 걸리지 않은 점령지가 있는지
                //공격에 걸리지 않은 아군셀이 있는지
                //공격에 걸린 아군셀인지


                if (t != null && neuOccupied.Count > 0)
                {
                    ai.SetTarget(thisCell, neuOccupied[0]);
                }
                else if (t != null && allyOccupied.Count > 0 && ai.GetRisk(allyOccupied[0]) > 0f)
                {
                    // Above 60, an ally qualifies at any positive risk.
                    ai.SetTarget(thisCell, allyOccupied[0]);
                }
                else if (t != null && enemyAttackNoFatty.Count > 0)
                {
                    ai.SetTarget(thisCell, enemyAttackNoFatty[0]);
                }
                else if (t != null && enemyOccupied.Count > 0)
                {
                    ai.SetTarget(thisCell, enemyOccupied[0]);
                }




            }
        }
        else if (allJammed.Count > allJammedSupply.Count)
        {
            //피공격이 보급보다 클때
            if (ai.GetSeed(thisCell) < 1)
            {
                ai.SetReturn(tentaclers);
            }
            else if (ai.GetSeed(thisCell) >= 1 && ai.GetSeed(thisCell) <= 5)
            {
                // Both lists go to SetReturn when either has entries; linked tentaclers are
                // returned only when neither does.
                if (tentaclersSupply.Count > 0 || tentaclersNotOccupied.Count > 0)
                {
                    ai.SetReturn(tentaclersSupply);
                    ai.SetReturn(tentaclersNotOccupied);
                }
                else if (tentaclersLinked.Count > 0)
                {
                    ai.SetReturn(tentaclersLinked);
                }
            }
            else if (ai.GetSeed(thisCell) > 5 && ai.GetSeed(thisCell) <= 60)
            {
                // Under heavier attack, the middle range returns a supply line at risk below -1, a
                // looser bar than the -1.5 on the calmer side.
                if (tentaclersSupply.Count > 0 && ai.GetRisk(risk[0]) < -1f)
                {

                    ai.SetReturn(ai.GetTentacler(thisCell, risk[0]));

                }


                if (t != null && neuOccupied.Count > 0)
                {
                    ai.SetTarget(thisCell, neuOccupied[0]);
                }
                else if (t != null && allyOccupied.Count > 0 && ai.GetRisk(allyOccupied[0]) > 0.8f)
                {
                    // The ally needs risk above 0.8 here, versus 0.5 on the calmer side.
                    ai.SetTarget(thisCell, allyOccupied[0]);
                }
                else if (t != null && enemyAttackNoFatty.Count > 0)
                {
                    ai.SetTarget(thisCell, enemyAttackNoFatty[0]);
                }
                else if (t != null && enemyOccupied.Count > 0)
                {
                    ai.SetTarget(thisCell, enemyOccupied[0]);
                }
            }
            else if (ai.GetSeed(thisCell) > 60)
            {
                // The bar is -1.5 here, against -2 above seed 60 on the calmer side.
                if (tentaclersSupply.Count > 0 && ai.GetRisk(risk[0]) < -1.5f)
                {
                    ai.SetReturn(ai.GetTentacler(thisCell, risk[0]));
                }

                // The neutral and ally picks below are the else of this test, so they are tried
                // only when the cell has no linked tentaclers; otherwise the cut loop runs
                // instead.
                if (tentaclersLinked.Count > 0)
                {
                    foreach (Tentacler each in tentaclersLinked)
                    {
                        if (ai.GetTentaclerState(each) == Tentacler.State.LINKED && ai.GetSeed(ai.GetTargetCell(each)) < ((ai.GetTentaclerDistance(each) / ai.GetSeedDistance(thisCell)) + 5))
                        {
                            ai.CutDistance(each, ai.GetTentaclerDistance(each) - (ai.GetSeed(ai.GetTargetCell(each)) + 2) * ai.GetSeedDistance(thisCell));							
                        }

                    }
                }
                else if (t != null && neuOccupied.Count > 0)
                {
                    ai.SetTarget(thisCell, neuOccupied[0]);
                }
                else if (t != null && allyOccupied.Count > 0 && ai.GetRisk(allyOccupied[0]) > 0.5f)
                {
                    ai.SetTarget(thisCell, allyOccupied[0]);
                }

                // This chain stands apart from the one above, so a SetTarget here can follow a
                // neutral or ally pick in the same pass.
                if (t != null && enemyAttackNoFatty.Count > 0)
                {
                    ai.SetTarget(thisCell, enemyAttackNoFatty[0]);
                }
                else if (t != null && enemyOccupied.Count > 0)
                {
                    ai.SetTarget(thisCell, enemyOccupied[0]);
                }

            }
        }
    }
    #endregion
}
