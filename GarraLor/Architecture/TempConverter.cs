namespace GarraLor.Architecture {
  public class TempConverter {
    /// <summary>
    /// Removes the 32-degree offset, then scales by 5/9; 212 yields 100.
    /// </summary>
    public static double FahrenheitToCentigrade(double val) => (val - 32.0) / 9.0 * 5.0;

    /// <summary>
    /// Scales by 9/5, then adds 32; 100 yields 212.
    /// </summary>
    public static double CentigradeToFahrenheit(double val) => val * 9.0 / 5.0 + 32.0;
  } // Class TempConverter
} // Namespace GarraLor.Architecture
