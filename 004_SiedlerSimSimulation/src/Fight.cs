/*
 * Runs one battle between the player's and the enemy's unit blocks, round by round, until one side
 * has no living units. Each round walks the initiatives in Configuration.Initiatives order. Within
 * each initiative, player blocks strike before enemy blocks, an optional general LightningSlash
 * follows at FirstStrike, and both handlers are then updated. Strike, BlockStrike and UnitStrike
 * narrow an attack from a whole side down to one unit's hit, which picks targets through the enemy
 * handler and subtracts hitpoints from the target block. The round counter is kept on the shared
 * SimulationConfiguration, where UnitStrike reads it to scale player damage.
 */
using SiedlerSim.Common;
using System;
using System.Linq;

namespace SiedlerSim.Simulation
{
    using SiedlerSim.Common.Events;

    public class Fight
    {
        private readonly IEventAggregator eventAggregator;
        private readonly Configuration configuration;
        private readonly SimulationConfiguration simulationConfiguration;

        private readonly UnitBlocksHandler playerUnitHandler;
        private readonly UnitBlocksHandler enemyUnitHandler;

        /// <summary>
        /// Taken from ThreadsafeRandomizer and used for both the hit-rate roll and the splash roll
        /// in UnitStrike.
        /// </summary>
        private readonly XorShiftRandom randomizer;

        public Fight(IEventAggregator eventAggregator, Configuration configuration, SimulationConfiguration simulationConfiguration)
        {
            ArgumentNullException.ThrowIfNull(eventAggregator, nameof(eventAggregator));
            ArgumentNullException.ThrowIfNull(configuration, nameof(configuration));
            ArgumentNullException.ThrowIfNull(simulationConfiguration, nameof(simulationConfiguration));

            this.eventAggregator = eventAggregator;
            this.configuration = configuration;
            this.simulationConfiguration = simulationConfiguration;

            playerUnitHandler = new UnitBlocksHandler(simulationConfiguration.PlayerUnitBlocks);
            enemyUnitHandler = new UnitBlocksHandler(simulationConfiguration.EnemyUnitBlocks);

            randomizer = ThreadsafeRandomizer.Randomizer;
        }

        public void Start()
        {
            // Reset here because UnitStrike's per-round damage bonus reads this counter, and the
            // increment below makes the first round 1.
            simulationConfiguration.Round = 0;

            while (playerUnitHandler.IsTeamAlive() && enemyUnitHandler.IsTeamAlive())
            {
                simulationConfiguration.Round++;

                // Battle log lines are published only on the first pass of a non-optimization
                // simulation, so repeated passes and optimization runs stay silent.
                if (simulationConfiguration.PassIndex == 0 && !simulationConfiguration.IsOptimization)
                {
                    eventAggregator.GetEvent<UnitHit>().Publish($"=== {configuration.Translations["Round"].Value} {simulationConfiguration.Round} ===");
                }

                // Attack iteration by initiative.
                foreach (var initiative in Configuration.Initiatives)
                {
                    // An initiative header is logged only when some block attacks at that
                    // initiative, or when the general's LightningSlash will fire at FirstStrike.
                    if (simulationConfiguration.PassIndex == 0 && !simulationConfiguration.IsOptimization && 
                        (playerUnitHandler.HasAttackers(initiative) || enemyUnitHandler.HasAttackers(initiative) ||
                         (simulationConfiguration.CustomGeneral.Skills.Contains("LightningSlash") && initiative == Initiative.FirstStrike)))
                    {
                        // Skips the header when an earlier initiative in this round has already
                        // ended the fight.
                        if (playerUnitHandler.IsTeamAlive() && enemyUnitHandler.IsTeamAlive())
                            eventAggregator.GetEvent<UnitHit>().Publish("=== " + configuration.Translations[initiative.ToString()].Value + " ===");
                    }

                    // Player blocks go first, so within one initiative the enemy can lose units
                    // before its own blocks strike.
                    Strike(playerUnitHandler, enemyUnitHandler, initiative);
                    Strike(enemyUnitHandler, playerUnitHandler, initiative);

                    // The general strikes the enemy once, after both sides' FirstStrike attackers,
                    // with no unit number in the log, and only while both teams still live.
                    if (simulationConfiguration.CustomGeneral.Skills.Contains("LightningSlash") && initiative == Initiative.FirstStrike && playerUnitHandler.IsTeamAlive() && enemyUnitHandler.IsTeamAlive())
                    {
                        UnitStrike(simulationConfiguration.General, null, enemyUnitHandler);
                    }

                    // Both handlers are updated only after both sides, and the general, have
                    // struck at this initiative.
                    playerUnitHandler.Update();
                    enemyUnitHandler.Update();
                }
            }
        }

        private void Strike(UnitBlocksHandler attackerHandler, UnitBlocksHandler currentEnemyHandler, Initiative initiative)
        {
            var attackerUnitBlocks = attackerHandler.GetAttackers(initiative);
            for (int i = 0; i < attackerUnitBlocks.Count; i++)
            {
                // Once the defending side is wiped out, the remaining attacking blocks of this
                // initiative do not strike.
                if (!currentEnemyHandler.IsTeamAlive()) break;
                BlockStrike(attackerUnitBlocks[i], currentEnemyHandler);
            }
        }

        private void BlockStrike(UnitBlock attackerBlock, UnitBlocksHandler currentEnemyHandler)
        {
            for (var i = 0; i < attackerBlock.UnitCount; i++)
            {
                // Numbers the surviving units as the last ones of the block. For example,
                // InitialCount 10 and UnitCount 7 give numbers 4 through 10.
                var index = attackerBlock.InitialCount - attackerBlock.UnitCount + i + 1;
                UnitStrike(attackerBlock.Unit, index, currentEnemyHandler);
            }
        }

        private void UnitStrike(IUnit attacker, int? number, UnitBlocksHandler currentEnemyHandler)
        {
            int actualDamage;
            // Without fixed damage, one roll picks maximum damage with probability HitRate,
            // otherwise minimum damage.
            if (attacker.HasFixedDamage)
                actualDamage = attacker.FixedDamage;
            else
                actualDamage = randomizer.NextDouble() < attacker.HitRate ? attacker.MaximumDamage : attacker.MinimumDamage;

            // Player units gain DamageRatioPerRound of their damage for each round after the
            // first. For example, damage 20, ratio 0.1, round 3 gives 20 + ceil(20 * 0.1 * 2) =
            // 24.
            if (simulationConfiguration.Round > 1 && attacker.Team == Team.Player)
            {
                if (attacker.DamageRatioPerRound > 0)
                {
                    actualDamage += (int)Math.Ceiling(actualDamage * attacker.DamageRatioPerRound * (simulationConfiguration.Round - 1));
                }
            }

            var remainingDamage = actualDamage;

            // Fixed splash always splashes; otherwise SplashDamageRate, when positive, is the
            // chance that this hit splashes.
            var isSplashAttack = attacker.HasFixedSplashDamage;
            if (!isSplashAttack && attacker.SplashDamageRate > 0)
                isSplashAttack = randomizer.NextDouble() < attacker.SplashDamageRate;

            do
            {
                // A null target means nothing is left to hit, which ends the loop.
                var attackedUnitBlock = currentEnemyHandler.GetTarget(attacker.IsAttackingWeakest);
                if (attackedUnitBlock != null)
                {
                    var attackedUnitOldHitpoints = attackedUnitBlock.AttackedUnitHitpoints;

                    //Single target damage == overkill
                    if (isSplashAttack)
                        actualDamage = Math.Min(remainingDamage, attackedUnitOldHitpoints);

                    var attackedUnitDamage = actualDamage;

                    // Against a tower-bonus unit, the raw damage spent is scaled up by
                    // 1/DefenceFactor while the dealt damage is scaled back down. For example,
                    // with splash, 30 remaining damage, 10 target hitpoints and DefenceFactor 0.5,
                    // 20 damage is spent and 10 is dealt.
                    if (attackedUnitBlock.Unit.HasTowerBonus && simulationConfiguration.Camp.DefenceFactor < 1)
                    {
                        actualDamage = (int)(actualDamage / simulationConfiguration.Camp.DefenceFactor);
                        actualDamage = Math.Min(remainingDamage, actualDamage);

                        attackedUnitDamage = (int)(actualDamage * simulationConfiguration.Camp.DefenceFactor);
                    }

                    if (simulationConfiguration.PassIndex == 0 && !simulationConfiguration.IsOptimization)
                    {
                        var strikeMessage = string.Format(configuration.Translations["UnitAttacked"].Value,
                            attacker.DisplayName, number,
                            attackedUnitDamage, attackedUnitBlock.Unit.DisplayName,
                            attackedUnitBlock.AttackedUnitNumber, attackedUnitOldHitpoints - attackedUnitDamage);
                        eventAggregator.GetEvent<UnitHit>().Publish(strikeMessage);
                    }

                    // Hitpoints are never reduced by more than the target had before this hit.
                    attackedUnitBlock.Hitpoints -= Math.Min(attackedUnitOldHitpoints, attackedUnitDamage);
                }
                else
                    break;

                // Without splash, actualDamage equals remainingDamage here, so the loop ends after
                // one target. With splash, leftover damage carries on to the next target.
                remainingDamage -= actualDamage;
            } while (remainingDamage > 0);
        }
    }
}
