using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace TotalStl3mfViewer
{
    /// <summary>
    /// Accesos de soporte y marca ("Comprar PRO", mail, WhatsApp, web) y la versión
    /// que se muestra en el menú. Las direcciones concretas están abajo — cambiarlas
    /// en un solo lugar si cambia el contacto.
    /// </summary>
    public static class Launcher
    {
        /// <summary>Versión de la app (mayor.menor.compilación).</summary>
        public static string Version
        {
            get
            {
                var v = Assembly.GetExecutingAssembly().GetName().Version;
                return v is null ? "1.0.0" : $"{v.Major}.{v.Minor}.{v.Build}";
            }
        }

        /// <summary>Sitio de Total STL + 3MF Viewer.</summary>
        public const string SitioWeb = "https://vendor-site.example";
        /// <summary>JSON con la última versión publicada (version, url, notes), para buscar actualizaciones.</summary>
        public const string UltimaVersion = "https://vendor-site.example/releases/latest.json";
        /// <summary>Tienda de insumos para impresión 3D (filamentos).</summary>
        public const string ComprarInsumos = "https://vendor-shop.example/impresion-3d";
        /// <summary>Sitio de la gama ValsaZo.</summary>
        public const string ValsaZoWeb = "https://product-line.example/";
        /// <summary>Página de compra de la versión PRO.</summary>
        public const string ComprarPro = "https://vendor-shop.example/software-para-impresion-3d";
        /// <summary>Mismo pago de PRO, pero directo a Mercado Pago.</summary>
        public const string ComprarProMercadoPago = "https://mpago.la/PAYMENT_LINK_PLACEHOLDER";
        /// <summary>Mismo pago de PRO, pero directo a PayPal.</summary>
        public const string ComprarProPayPal = "https://www.paypal.com/ncp/payment/PAYMENT_ID_PLACEHOLDER";
        /// <summary>Mail de contacto.</summary>
        public const string Email = "contacto@vendor-shop.example";
        /// <summary>Número de WhatsApp dejado solo con dígitos (sin el "+" ni espacios), para que "wa.me" lo abra directo.</summary>
        public const string WhatsAppNumero = "15550100000";
        /// <summary>Texto que aparece ya escrito en WhatsApp cuando el cliente manda el mensaje desde Acerca de.</summary>
        public const string WhatsAppMensaje = "Hola estoy usando Total STL + 3MF Viewer, quiero hacer una consulta sobre ";

        /// <summary>Texto del mensaje que abre el chat de WhatsApp para elegir el tema de la consulta.</summary>
        public const string WhatsAppContacto = "Hola, quiero 1) hacer una consulta sobre un producto o servicio, o 2) informar una falla en la aplicación. Elige 1 o 2 para iniciar.";

        /// <summary>Abre la URL en el navegador por defecto (http/https).</summary>
        public static void OpenUrl(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show(Loc.F("Launcher_NoEnlace", ex.Message), "Total STL + 3MF Viewer");
            }
        }

        /// <summary>Abre el cliente de correo por defecto con la dirección destino ya cargada.</summary>
        public static void OpenMail(string email)
        {
            try
            {
                Process.Start(new ProcessStartInfo("mailto:" + email) { UseShellExecute = true });
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show(Loc.F("Launcher_NoCorreo", ex.Message), "Total STL + 3MF Viewer");
            }
        }

        /// <summary>
        /// Abre WhatsApp con el mensaje ya escrito para preguntar sobre un producto o
        /// reportar un error, usando el enlace web "wa.me".
        /// </summary>
        public static void OpenWhatsApp()
        {
            OpenUrl($"https://wa.me/{WhatsAppNumero}?text={Uri.EscapeDataString(WhatsAppContacto)}");
        }
    }
}
