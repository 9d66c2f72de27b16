/*
 * An editor window for one finishing driver, plus a property bag for result rows. On load, the
 * window copies a name, an abbreviation and two colours from static arrays on MainWindow into its
 * fields, all indexed by MainWindow.finishSelectDriver. While the user hovers over either colour
 * picker, a swatch previews that picker's colour. On save, all four values are written back under
 * that index, MainWindow.prepareFinishLapHistory is called, and the window is hidden. FinalClass
 * has no logic and only carries values assigned by other code.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023;

/// <summary>
/// Interaction logic for driveredit.xaml
/// </summary>
public partial class DriverEdit : Window
{
  public DriverEdit()
  {
    InitializeComponent();
  }

  /// <summary>
  /// Every mouse move over the line picker builds a new brush from its current colour and paints
  /// the swatch; nothing reaches MainWindow until save.
  /// </summary>
  private void cp_DriverColor_MouseMove(object sender, MouseEventArgs e)
  {
    SolidColorBrush brushLine = new(cp_LineColor.Color);
    recLineColor.Fill = brushLine;
    _ = brushLine.Color.ToString().Replace("#FF", "");
  }

  private void cp_DriverTextColor_MouseMove(object sender, MouseEventArgs e)
  {
    SolidColorBrush brushText = new(cp_TextColor.Color);
    recTextColor.Fill = brushText;
    _ = brushText.Color.ToString().Replace("#FF", "");
  }

  /// <summary>
  /// Fields are filled once on load; a later change of finishSelectDriver does not refresh them.
  /// The pickers start at the driver's colours (none set: no background, black text).
  /// </summary>
  private void Window_Loaded(object sender, RoutedEventArgs e)
  {
    // MainWindow.finishSelectDriver must be a valid index into all four arrays read here, or the
    // window fails while loading.
    lbFinishDriverName.Text = MainWindow.finalDriverName[MainWindow.finishSelectDriver];
    lbFinishDriverNameAbrv.Text = MainWindow.finalDriverNameAbrv[MainWindow.finishSelectDriver];
    cp_LineColor.Color = (MainWindow.driverColor[MainWindow.finishSelectDriver] ?? Brushes.Transparent).Color;
    cp_TextColor.Color = (MainWindow.driverColorText[MainWindow.finishSelectDriver] ?? Brushes.Black).Color;
  }

  private void Window_Closed(object sender, EventArgs e) => this.Visibility = Visibility.Collapsed;

  private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) => this.Visibility = Visibility.Collapsed;

  private void Click_DriverSave(object sender, RoutedEventArgs e)
  {
    // Writes go to whatever index finishSelectDriver holds at save time, not the index that was
    // loaded.
    MainWindow.finalDriverName[MainWindow.finishSelectDriver] = lbFinishDriverName.Text;
    MainWindow.finalDriverNameAbrv[MainWindow.finishSelectDriver] = lbFinishDriverNameAbrv.Text;
    // The picker colours are saved even if the user never moved over them; an untouched picker
    // keeps the colour it was loaded with.
    SolidColorBrush brushLine = new(cp_LineColor.Color);
    _ = brushLine.Color.ToString().Replace("#FF", "");
    // Each brush is built from a copy of the picker's Color struct, so later picker moves in this
    // window cannot change a saved colour.
    MainWindow.driverColor[MainWindow.finishSelectDriver] = brushLine;

    SolidColorBrush brushText = new(cp_TextColor.Color);
    _ = brushText.Color.ToString().Replace("#FF", "");
    MainWindow.driverColorText[MainWindow.finishSelectDriver] = brushText;

    // Runs only after all four arrays hold the edited values, so anything it reads from them sees
    // this edit.
    MainWindow.prepareFinishLapHistory();
    this.Visibility = Visibility.Collapsed;
  }
}

/// <summary>
/// Reference-typed properties stay null and numeric ones stay 0 until the filling code sets them.
/// </summary>
public class FinalClass
{
  public int DriverPos { get; set; }
  public string? DriverName { get; set; }
  public string? DriverNameAbrv { get; set; }
  public string? DriverTeam { get; set; }
  public Uri? DriverNation { get; set; }
  public int DriverRaceNumber { get; set; }
  public string? DriverGap { get; set; }
  public int DriverPoints { get; set; }
  public string? DriverBestLapTime { get; set; }
  public int DriverPenaltyTime { get; set; }
  public int DriverNumPenalty { get; set; }
  public int DriverNumPitStops { get; set; }
  public int DriverGridPos { get; set; }

  /// <summary>
  /// Tyre stints use eight fixed numbered slots, each an image Uri with a text; a slot that is
  /// never assigned stays null.
  /// </summary>
  public Uri? DriverTyres1 { get; set; }
  public string? DriverTyresHist1 { get; set; }
  public Uri? DriverTyres2 { get; set; }
  public string? DriverTyresHist2 { get; set; }
  public Uri? DriverTyres3 { get; set; }
  public string? DriverTyresHist3 { get; set; }
  public Uri? DriverTyres4 { get; set; }
  public string? DriverTyresHist4 { get; set; }
  public Uri? DriverTyres5 { get; set; }
  public string? DriverTyresHist5 { get; set; }
  public Uri? DriverTyres6 { get; set; }
  public string? DriverTyresHist6 { get; set; }
  public Uri? DriverTyres7 { get; set; }
  public string? DriverTyresHist7 { get; set; }
  public Uri? DriverTyres8 { get; set; }
  public string? DriverTyresHist8 { get; set; }

  public string? DriverStatus { get; set; }

  /// <summary>
  /// The row's background and text colours (MainWindow.driverColor / driverColorText).
  /// </summary>
  public SolidColorBrush? ColorDriver { get; set; }
  public SolidColorBrush? ColorDriverText { get; set; }
}
