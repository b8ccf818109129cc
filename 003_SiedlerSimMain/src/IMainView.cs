using SiedlerSim.Common;
using SiedlerSim.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SiedlerSim.Main;

/// <summary>
/// Schnittstelle für Ansicht des Hauptfensters.
/// </summary>
public interface IMainView : IView<MainPresenter>
{
    /// <summary>
    /// Ruft Fenstertitel ab oder legt ihn fest.
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// Legt Texte für Schaltfläche zum Anwenden vom konfigurierten oder aktuellen Szenario bei einfacher Simulation fest.
    /// </summary>
    string Mode { set; }

    /// <summary>
    /// Legt fest, ob die Schaltfläche zum Starten aktiviert ist.
    /// </summary>
    bool IsStartEnabled { set; }

    /// <summary>
    /// Legt fest, ob die Schaltfläche zum Starten sichtbar ist.
    /// </summary>
    bool IsStartVisible { set; }

    /// <summary>
    /// Legt fest, ob die Schaltfläche zum Stoppen sichtbar ist.
    /// </summary>
    bool IsStopVisible { set; }

    /// <summary>
    /// Legt fest, ob Konfiguration für Personen aktiviert ist.
    /// </summary>
    bool IsConfigurationEnabled { set; }
        
    /// <summary>
    /// Legt fest, ob die Schaltfläche zum Laden vom Beispielszenario sichtbar ist.
    /// </summary>
    bool IsExampleVisible { set; }
        
    /// <summary>
    /// Legt fest, ob die Optimierungsoption sichtbar ist.
    /// </summary>
    bool IsOptimizationVisible { set; }

    /// <summary>
    /// Ruft ab oder legt Anzahl von Durchläufen fest.
    /// </summary>
    int Passes { get; set; }

    /// <summary>
    /// Ruft Maximum für Anzahl von Durchläufen ab oder legt es fest.
    /// </summary>
    int MaximumPasses { get; set; }

    /// <summary>
    /// Legt Anzahl von aktuell optimierten Truppen fest.
    /// </summary>
    int OptimizationCount { set; }

    /// <summary>
    /// Legt Auflistung von Standorten fest.
    /// </summary>
    CampCollection Camps { set; }

    /// <summary>
    /// Ruft ausgewählten Standort ab.
    /// </summary>
    Camp SelectedCamp { get; }

    /// <summary>
    /// Legt Auflistung von Zauberspruchsteuerelemente fest.
    /// </summary>
    IBindingList Buffs { set; }

    /// <summary>
    /// Beginnt Steuerelemente anzudocken.
    /// </summary>
    void BeginAddControls();

    /// <summary>
    /// Beendet Steuerelemente anzudocken.
    /// </summary>
    void EndAddControls();

    /// <summary>
    /// Fügt Steuerelemente zum Hauptfenster hinzu.
    /// </summary>
    /// <param name="generalSkillView">Steuerelementansicht zum Darstellen von allgemeinen Fähigkeiten.</param>
    /// <param name="conclusionView">Steuerelementansicht zum Darstellen vom Resultat.</param>
    /// <param name="playerUnitGroupView">Steuerelementansicht zum Darstellen von eigener Truppe.</param>
    /// <param name="enemyUnitGroupView">Steuerelementansicht zum Darstellen von gegnerischer Truppe.</param>
    void AddControls(IGeneralSkillView generalSkillView, IConclusionView conclusionView, IUnitGroupView playerUnitGroupView, IUnitGroupView enemyUnitGroupView);

    /// <summary>
    /// Fügt ein Steuerelements für einen Zauberspruch zum Hauptfenster hinzu.
    /// </summary>
    /// <param name="buffView">Ansicht vom Steuerelement für den Zauberspruch.</param>
    /// <param name="left">Linke Koordinate vom Steuerelement.</param>
    /// <param name="top">Obere Koordinate vom Steuerelement.</param>
    void AddBuffControl(IBuffView buffView, int left, int top);

    /// <summary>
    /// Entfernt Steuerelemente für Zaubersprüche.
    /// </summary>
    void ClearBuffControls();

    /// <summary>
    /// Leert Meldungen.
    /// </summary>
    void ClearMessages();

    /// <summary>
    /// Fügt eine neue Meldung hinzu.
    /// </summary>
    /// <param name="message">Hinzuzufügende Meldung.</param>
    void AddMessage(string message);

    /// <summary>
    /// Legt aktuelle Statusmeldungen fest.
    /// </summary>
    /// <param name="message">Darzustellende Meldung.</param>
    void SetStatusMessage(string message);

    /// <summary>
    /// Legt verbrauchte Zeit fest.
    /// </summary>
    /// <param name="elapsedTime">Darzustellende verbrauchte Zeit.</param>
    void SetElapsedTime(string elapsedTime);

    /// <summary>
    /// Legt Fortschritt fest.
    /// </summary>
    /// <param name="progress">Darzustellender Fortschritt.</param>
    void SetProgress(int progress);

    /// <summary>
    /// Leert Optimierungsresultate.
    /// </summary>
    void ClearOptimizationResults();

    /// <summary>
    /// Fügt Optimierungsresultate hinzu.
    /// </summary>
    /// <param name="simulationCostResults">Hinzuzufügende Auflistung von Optimierungsresultate.</param>
    /// <param name="imageList">Liste von Kategoriebildern.</param>
    void AddOptimizationResults(IList<SimulationCostResult> simulationCostResults, ImageList imageList);
}
