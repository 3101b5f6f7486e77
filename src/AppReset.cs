namespace TotalStl3mfViewer;

/// <summary>Reinicio de la app para aplicar un cambio de idioma.</summary>
public static class AppReset
{
    /// <summary>True desde que se pidió reiniciar por cambio de idioma.</summary>
    public static bool PendingRestart { get; private set; }

    /// <summary>Marca que hay un reinicio por cambio de idioma en curso.</summary>
    public static void MarkPendingRestart() => PendingRestart = true;
}
