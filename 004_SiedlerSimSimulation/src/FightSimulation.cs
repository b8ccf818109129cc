/*
 * Runs a fight a configured number of times in parallel and gathers every finished pass's
 * configuration into a result resolved from the Autofac scope. Before any pass starts, Run
 * prepares the shared configuration once. It adds the general as a one-unit player block, applies
 * matching buff, skill and trait effects to each unit block, and precomputes fixed-damage flags.
 * Each pass then fights on its own clone, revives part of the player's lost units and stores the
 * clone at its pass index. Progress and log lines go through the event aggregator unless the run
 * is an optimization.
 */
using Autofac;
using SiedlerSim.Common;
using SiedlerSim.Common.Events;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;

namespace SiedlerSim.Simulation
{
    public class FightSimulation
    {
        private readonly IEventAggregator eventAggregator;
        private readonly Configuration configuration;
        private readonly ILifetimeScope lifetimeScope;
        private readonly SimulationConfiguration simulationConfiguration;

        /// <summary>
        /// passCount counts finished passes across threads through Interlocked; progress holds the
        /// last published whole percentage.
        /// </summary>
        private int passCount;
        private int progress;
        /// <summary>
        /// One slot per pass index, filled by RunSimulationPass; slots of passes that never
        /// finished stay null.
        /// </summary>
        private SimulationConfiguration[] resultConfigurations;

        /// <summary>
        /// Replaces the configuration's General with a clone of the configured general for
        /// CustomGeneral.GeneralType, so the run works on its own copy rather than the entry in
        /// configuration.Generals.
        /// </summary>
        public FightSimulation(IEventAggregator eventAggregator, Configuration configuration, ILifetimeScope lifetimeScope,
            SimulationConfiguration simulationConfiguration)
        {
            ArgumentNullException.ThrowIfNull(eventAggregator);
            ArgumentNullException.ThrowIfNull(configuration);
            ArgumentNullException.ThrowIfNull(lifetimeScope);
            ArgumentNullException.ThrowIfNull(simulationConfiguration);

            this.eventAggregator = eventAggregator;
            this.configuration = configuration;
            this.lifetimeScope = lifetimeScope;
            this.simulationConfiguration = simulationConfiguration;

            // maybe the general is not the same as from the Custom general
            this.simulationConfiguration.General = (General)configuration.Generals[simulationConfiguration.CustomGeneral.GeneralType].Clone();
        }

        /// <summary>
        /// Initialization must come before Parallel.For because it sizes resultConfigurations and
        /// applies effects that each pass clone inherits. A cancellation is swallowed so the
        /// finally block still builds a result from the completed passes. The measured duration
        /// covers setup, all passes and result construction.
        /// </summary>
        public TResult Run<TResult>() where TResult : SimulationResult
        {
            TResult result = default;
            Stopwatch simulationDurationStopwatch = Stopwatch.StartNew();
            InitializeSimulationRun();

            ParallelOptions options = new()
            {
                CancellationToken = simulationConfiguration.CancellationToken,
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };

            try
            {
                _ = Parallel.For(0, simulationConfiguration.Passes, options, RunSimulationPass);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // remove canceled/uncreated results, so only fully ran simulations remain
                resultConfigurations = resultConfigurations.Where(r => r is not null).ToArray();

                // The filtered array is passed as the result's constructor argument, so its length
                // can be below Passes after a cancellation.
                result = lifetimeScope.Resolve<TResult>(new TypedParameter(typeof(SimulationConfiguration[]), resultConfigurations));
                simulationDurationStopwatch.Stop();
                result.Duration = simulationDurationStopwatch.Elapsed;
            }
            return result;
        }

        private void RunSimulationPass(int passIndex, ParallelLoopState state)
        {
            // Cloning per pass gives each parallel pass its own configuration object to fight on,
            // set the pass index on and store as its result.
            SimulationConfiguration passConfiguration = (SimulationConfiguration)simulationConfiguration.Clone();
            passConfiguration.PassIndex = passIndex;
            Fight fight = lifetimeScope.Resolve<Fight>(new TypedParameter(typeof(SimulationConfiguration), passConfiguration));
            fight.Start();
            ReviveUnits(passConfiguration);
            resultConfigurations[passIndex] = passConfiguration;

            // Progress is published only when the whole percentage rises, and the compare-exchange
            // lets one thread publish a given value. With 200 passes, the third finished pass
            // gives 3 * 100 / 200 = 1, published if progress was still 0.
            var finishedPassCount = Interlocked.Increment(ref passCount);
            if (!simulationConfiguration.IsOptimization)
            {
                var currentProgress = progress;
                var passProgress = finishedPassCount * 100 / simulationConfiguration.Passes;
                if (passProgress > currentProgress && Interlocked.CompareExchange(ref progress, passProgress, currentProgress) == currentProgress)
                {
                    eventAggregator.GetEvent<ProgressChanged>().Publish(passProgress);
                }
            }

            if (simulationConfiguration.CancellationToken.IsCancellationRequested)
            {
                // Stops scheduling further iterations; passes already running still finish.
                state.Stop();
            }
        }

        /// <summary>
        /// Mutates the shared configuration that every pass later clones, so all setup must happen
        /// here before any pass starts.
        /// </summary>
        private void InitializeSimulationRun()
        {
            if (!simulationConfiguration.IsOptimization)
            {
                eventAggregator.GetEvent<StatusMessageSent>().Publish(configuration.Translations["SimulationStarted"].Value);
            }

            if (!simulationConfiguration.IsOptimization)
            {
                if (simulationConfiguration.Camp.DefenceFactor < 1.0 || simulationConfiguration.Buffs.Count > 0)
                {
                    PrintSpecialOptions();
                }
            }

            // general always adds 1 unit
            UnitBlock generalUnitBlock = new(simulationConfiguration.General, 1M);
            // Added before effects are applied so the general receives the same buffs, skills and
            // trait effects as other player blocks.
            simulationConfiguration.PlayerUnitBlocks.Add(generalUnitBlock);

            SetAbilityEffects(simulationConfiguration.PlayerUnitBlocks);
            SetAbilityEffects(simulationConfiguration.EnemyUnitBlocks);

            // Runs after the effects because they can change HitRate and SplashDamageRate, from
            // which these flags are derived.
            SetFixedUnitProperties(simulationConfiguration.PlayerUnitBlocks);
            SetFixedUnitProperties(simulationConfiguration.EnemyUnitBlocks);

            passCount = 0;
            resultConfigurations = new SimulationConfiguration[simulationConfiguration.Passes];
        }

        /// <summary>
        /// Prints special options that the player selected.
        /// </summary>
        private void PrintSpecialOptions()
        {
            eventAggregator.GetEvent<UnitHit>().Publish("=== " + configuration.Translations["SpecialOptions"].Value + " ===");
            IEnumerable<string> specialOptions = GetSpecialOptions();
            // The options are joined into one line and cut by WrapRegex into pieces of at most 80
            // characters, each published as its own log line.
            MatchCollection matches = WrapRegex.Matches(string.Join(", ", specialOptions));
            for (int i = 0; i < matches.Count; i++)
            {
                eventAggregator.GetEvent<UnitHit>().Publish(matches[i].Value);
            }
        }

        /// <summary>
        /// Yields the camp's name only when its defence factor is below 1.0, then every buff name
        /// in list order.
        /// </summary>
        private IEnumerable<string> GetSpecialOptions()
        {
            if (simulationConfiguration.Camp.DefenceFactor < 1.0)
            {
                yield return simulationConfiguration.Camp.DisplayName;
            }
            for (int i = 0; i < simulationConfiguration.Buffs.Count; i++)
            {
                yield return simulationConfiguration.Buffs[i].DisplayName;
            }
        }

        /// <summary>
        /// Per block the order is buffs, general skills, then the trait; UpdateHitpoints runs after
        /// all three so every hitpoint change is taken in.
        /// </summary>
        private void SetAbilityEffects(IList<UnitBlock> unitBlocks)
        {
            for (int i = 0; i < unitBlocks.Count; i++)
            {
                SetBuffEffects(unitBlocks[i]);
                SetGeneralSkillsEffects(unitBlocks[i]);
                SetGeneralEffects(unitBlocks[i]);

                unitBlocks[i].UpdateHitpoints();
            }
        }

        private void SetBuffEffects(UnitBlock unitBlock)
        {
            for (int j = 0; j < simulationConfiguration.Buffs.Count; j++)
            {
                Buff buff = simulationConfiguration.Buffs[j];

                if (AreConditionsFulfilled(unitBlock.Unit, buff.Effect.Conditions))
                {
                    SetEffect(unitBlock, buff.Effect);
                }
            }
        }

        private void SetGeneralEffects(UnitBlock unitBlock)
        {
            Trait trait = configuration.Generals[simulationConfiguration.CustomGeneral.GeneralType].Trait;

            if (trait is not null)
            {
                for (int i = 0; i < trait.Effects.Count; i++)
                {
                    if (AreConditionsFulfilled(unitBlock.Unit, trait.Effects[i].Conditions))
                    {
                        SetEffect(unitBlock, trait.Effects[i]);
                    }
                }
            }
        }

        private void SetGeneralSkillsEffects(UnitBlock unitBlock)
        {
            for (int i = 0; i < simulationConfiguration.CustomGeneral.Skills.Count; i++)
            {
                CustomGeneralSkill skill = simulationConfiguration.CustomGeneral.Skills[i];
                // Skill levels start at 1 while SkillLevels is indexed from 0, so level 1 selects
                // the first entry.
                Effect effect = configuration.Skills[skill.SkillType].SkillLevels[skill.Level - 1];
                if (AreConditionsFulfilled(unitBlock.Unit, effect.Conditions))
                {
                    SetEffect(unitBlock, effect);
                }
            }
        }

        private static void SetFixedUnitProperties(IList<UnitBlock> unitBlocks)
        {
            for (int i = 0; i < unitBlocks.Count; i++)
            {
                IUnit unit = unitBlocks[i].Unit;

                // some calculations can be omitted
                unit.HasFixedDamage = unit.HitRate == 0.0 || unit.HitRate == 1.0;
                unit.FixedDamage = unit.HitRate == 0.0 ? unit.MinimumDamage : unit.MaximumDamage;

                unit.HasFixedSplashDamage = unit.SplashDamageRate == 1.0;
            }
        }

        /// <summary>
        /// Every condition must hold; an empty list returns true, so an effect without conditions
        /// applies to every unit. The &amp;= evaluates all conditions even after one fails.
        /// </summary>
        private static bool AreConditionsFulfilled(IUnit unit, Collection<Condition> conditions)
        {
            bool result = true;
            for (int i = 0; i < conditions.Count; i++)
            {
                result &= IsConditionFulfilled(unit, conditions[i]);
            }
            return result;
        }

        /// <summary>
        /// Reads the named IUnit property by reflection, converts each comma-separated entry of
        /// condition.Value to the runtime type of the unit's value with its TypeConverter, and
        /// matches if any entry equals it. For example, a Value of "A,B" on a string property
        /// matches a unit whose value is A or B. A null condition, empty or unknown property name,
        /// or null unit value counts as not fulfilled.
        /// </summary>
        private static bool IsConditionFulfilled(IUnit unit, Condition condition)
        {
            if (condition is null || String.IsNullOrEmpty(condition.Property))
            {
                return false;
            }

            PropertyInfo pi = typeof(IUnit).GetProperty(condition.Property);
            if (pi == null)
            {
                // if the desired property was not found
                return false;
            }

            var unitValue = pi.GetValue(unit);
            if (unitValue == null)
            {
                // if the property has no value
                return false;
            }

            var unitType = unitValue.GetType();
            var converter = TypeDescriptor.GetConverter(unitType);
            var conditionValue = condition.Value.Split(',').Select(converter.ConvertFrom).ToArray();

            return conditionValue.Any(v => Equals(v, unitValue));
        }

        /// <summary>
        /// Flat increases come before ratios, and ratios are taken from InitialUnit, so several
        /// ratio effects add up instead of compounding. An initial MinimumDamage of 10 with ratio
        /// 0.25 adds floor(2.5) = 2, while Hitpoints of 10 with ratio 0.25 adds 3 because that
        /// rounding goes away from zero.
        /// </summary>
        private static void SetEffect(UnitBlock unitBlock, Effect effect)
        {
            IUnit unit = unitBlock.Unit;

            if (effect.MinimumDamageIncrease is not null)
            {
                unit.MinimumDamage = unit.MinimumDamage + effect.MinimumDamageIncrease.Value;
            }
            if (effect.MaximumDamageIncrease is not null)
            {
                unit.MaximumDamage = unit.MaximumDamage + effect.MaximumDamageIncrease.Value;
            }

            if (effect.MinimumDamageRatio is not null)
            {
                unit.MinimumDamage = unit.MinimumDamage + (int)Math.Floor(unitBlock.InitialUnit.MinimumDamage * effect.MinimumDamageRatio.Value);
            }
            if (effect.MaximumDamageRatio is not null)
            {
                unit.MaximumDamage = unit.MaximumDamage + (int)Math.Floor(unitBlock.InitialUnit.MaximumDamage * effect.MaximumDamageRatio.Value);
            }

            if (effect.HitpointsRatio is not null)
            {
                unit.Hitpoints = unit.Hitpoints + (int)Math.Round(unitBlock.InitialUnit.Hitpoints * effect.HitpointsRatio.Value, MidpointRounding.AwayFromZero);
            }

            if (effect.DamageRatioPerRound is not null)
            {
                unit.DamageRatioPerRound = effect.DamageRatioPerRound.Value;
            }

            if (effect.HitRateIncrease is not null)
            {
                unit.HitRate = Math.Max(0.0, Math.Min(unit.HitRate + effect.HitRateIncrease.Value, 1.0));
            }
            if (effect.HitRateRatio is not null)
            {
                // Floored to two decimals after any increase from the same effect: 0.85 * 0.9 =
                // 0.765 becomes 0.76.
                unit.HitRate = Math.Floor(unit.HitRate * effect.HitRateRatio.Value * 100) / 100.0;
            }

            if (effect.SplashDamageRate is not null)
            {
                unit.SplashDamageRate = Math.Max(unit.SplashDamageRate, effect.SplashDamageRate.Value);
            }

            // A null flag leaves the unit's current setting in place.
            unit.IsAttackingWeakest = effect.IsAttackingWeakest ?? unit.IsAttackingWeakest;
        }

        /// <summary>
        /// Only blocks whose Unit is of type Unit are revived; the per-block revive log is written
        /// for pass 0 only, so it appears once per run.
        /// </summary>
        private void ReviveUnits(SimulationConfiguration passConfiguration)
        {
            // reviving from lowest to highest priority because revived lower priority units might survive and fight again
            List<UnitBlock> playerCombatUnitBlocks =
                passConfiguration.PlayerUnitBlocks
                .Where(ub => ub.Unit is Unit)
                .OrderBy(ub => ub.Unit.Priority)
                .ToList();
            ReviveUnitBlocks(playerCombatUnitBlocks);

            if (passConfiguration.PassIndex == 0 && !simulationConfiguration.IsOptimization)
            {
                eventAggregator.GetEvent<UnitHit>().Publish("=== " + configuration.Translations["AfterFight"].Value + " ===");
                for (int i = 0; i < playerCombatUnitBlocks.Count; i++)
                {
                    if (playerCombatUnitBlocks[i].RevivedUnitCount > 0)
                    {
                        string message = String.Format(configuration.Translations["UnitsRevived"].Value, playerCombatUnitBlocks[i].RevivedUnitCount, playerCombatUnitBlocks[i].Unit.DisplayName);
                        eventAggregator.GetEvent<UnitHit>().Publish(message);
                    }
                }
            }
        }

        /// <summary>
        /// The total is the ceiling of all lost units times the ratio, handed out in list order
        /// with each block capped at the ceiling of its own losses times the ratio. Losses of 7 and
        /// 5 at 0.3 give ceil(3.6) = 4; the first block gets min(4, ceil(2.1)) = 3, the second
        /// min(1, ceil(1.5)) = 1. Blocks reached after the total is used keep their previous
        /// RevivedUnitCount; a ratio of 0 skips the loop.
        /// </summary>
        private void ReviveUnitBlocks(IList<UnitBlock> unitBlocks)
        {
            int sumLostUnits = 0;

            for (int i = 0; i < unitBlocks.Count; i++)
            {
                sumLostUnits += unitBlocks[i].LostUnitCount;
            }

            decimal reviveRatio = (decimal)GetReviveRatio();
            int totalReviveUnits = (int)Math.Ceiling(sumLostUnits * reviveRatio);
            int unitBlockIndex = 0;

            while (totalReviveUnits > 0)
            {
                // never revive more units than were lost
                int actualReviveUnits = (int)Math.Min(totalReviveUnits, Math.Ceiling(unitBlocks[unitBlockIndex].LostUnitCount * reviveRatio));
                unitBlocks[unitBlockIndex].RevivedUnitCount = actualReviveUnits;
                totalReviveUnits -= actualReviveUnits;
                unitBlockIndex++;
            }
        }

        /// <summary>
        /// Sums the ReviveRatio of every buff, of the FirstAid skill when the general has it, and
        /// of each effect of the cloned general's trait; missing ratios count as 0.
        /// </summary>
        private double GetReviveRatio()
        {
            double reviveRatio = 0.0;

            // buffs
            for (int i = 0; i < simulationConfiguration.Buffs.Count; i++)
            {
                reviveRatio += simulationConfiguration.Buffs[i].Effect.ReviveRatio ?? 0.0;
            }

            // skills
            if (simulationConfiguration.CustomGeneral.Skills.Contains("FirstAid"))
            {
                Effect firstAidEffect = simulationConfiguration.CustomGeneral.GetEffect(configuration.Skills, "FirstAid");
                reviveRatio += firstAidEffect.ReviveRatio ?? 0.0;
            }

            // trait
            Trait generalTrait = simulationConfiguration.General.Trait;
            if (generalTrait is not null)
            {
                for (int i = 0; i < generalTrait.Effects.Count; i++)
                {
                    reviveRatio += generalTrait.Effects[i].ReviveRatio ?? 0.0;
                }
            }

            return reviveRatio;
        }

        /// <summary>
        /// Takes up to 80 characters greedily, then backs off to the last point followed by
        /// whitespace or the end of the text.
        /// </summary>
        private static readonly Regex WrapRegex = new("(.{1,80})(?:\\s|$)");
    }
}
