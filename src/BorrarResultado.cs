/*
 * Lists the three outcomes of the delete dialog: cancel, thumbnail only, or thumbnail plus file.
 */
using System.Windows;

namespace TotalStl3mfViewer
{
    public enum BorrarResultado
    {
        Cancelar,
        SoloMiniatura,
        MiniaturaYArchivo
    }


}
