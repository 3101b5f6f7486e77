/*
 * Holds every user-facing string in a static in-memory catalog keyed by stable identifiers, and
 * each key maps to an array with one translation per supported language in a fixed column order.
 * SetLanguage turns a short code into the active language stored in Current, then switches the
 * .NET culture of the calling thread and the process-wide thread defaults to match. Idiomas ties
 * each language value to its culture code and native display name, and Code reads the culture code
 * from it. T reads the column matching Current, falling back to the first column and then to the
 * key itself; F runs that text through string.Format, and Modelos chooses between the singular and
 * plural keys. Until SetLanguage runs, Current keeps its initial value AppLang.es.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace TotalStl3mfViewer;

/// <summary>
/// Traducción estática del código (fuente de verdad en C#), sin recursos .resx.
///
/// Uso: Loc.T("key") para un texto; Loc.F("key", args) para strings con formato ({0}…).
/// Loc.Current guarda el idioma vigente.
///
/// Convenciones de uso (guía):
///   - Las teclas son estables (no se renombran): cambiar un texto no requiere tocar código.
///   - Los strings compuestos del código usan Loc.F(key, args) y las PROPIAS traducciones usan
///     placeholders {0}, {1}… (orden libre) — NUNCA concatenar partes traducidas a mano.
/// </summary>
public static class Loc
{
    /// <summary>
    /// Process-wide active language, read by T, by Code and by the culture switch in SetLanguage.
    /// Only SetLanguage can assign it, and every value it assigns comes from its switch, so Current
    /// always names one of the seven entries listed in Idiomas; the First lookups in Code and
    /// SetLanguage rely on that. Static initializers run in textual order when the class is first
    /// used, so Current, Idiomas and the catalog S are all ready before any member runs, and none
    /// of them reads a field declared after it.
    /// </summary>
    public static AppLang Current { get; private set; } = AppLang.es;

    /// <summary>Cambia el idioma vigente.</summary>
    public static void SetLanguage(string code)
    {
        // This is an exact, case-sensitive match on the short code. Only the six listed strings
        // select their own language. Everything else lands in the discard arm and selects Spanish,
        // including "es", null, an empty string, "EN" and regional tags such as "en-US". Current
        // is assigned before the try block, so the translated texts switch even if the culture
        // change below fails. Example: SetLanguage("fr-FR") leaves Current at es, and the Idiomas
        // lookup that follows then builds the culture from "es", not "fr".
        Current = code switch
        {
            "en" => AppLang.en,
            "fr" => AppLang.fr,
            "zh" => AppLang.zh,
            "ja" => AppLang.ja,
            "tr" => AppLang.tr,
            "sv" => AppLang.sv,
            _ => AppLang.es
        };
        // Everything in this block is best effort. The catch swallows any exception: assignments
        // that already ran stay in place, the remaining ones are skipped, and Current keeps the
        // new language either way. The string passed to CultureInfo is the short code from
        // Idiomas, such as "fr", not a regional tag. The First lookup inside cannot miss, because
        // Current always has a matching Idiomas entry.
        try
        {
            // Además de traducir nuestros textos, la cultura ACTIVA del hilo cambia: así el
            // formateo que depende de la cultura actual también sale en el idioma elegido.
            var ci = new CultureInfo(Idiomas.First(i => i.Lang == Current).Code);
            // CurrentCulture drives culture-sensitive formatting, parsing, casing and comparison
            // on this thread, and that includes the string.Format call inside F. Example: the
            // double 1.5 formats as "1,5" while es is active and as "1.5" after switching to en.
            // Under tr, "i".ToUpper() gives "İ" instead of "I", so any casing logic running on
            // this thread changes with the language as well.
            Thread.CurrentThread.CurrentCulture = ci;
            // CurrentUICulture is the culture that .NET resource lookups consult on this thread.
            // The catalog in this class never reads it, so its effect reaches only code that loads
            // localized resources through it. It is set together with CurrentCulture so both
            // follow the same language.
            Thread.CurrentThread.CurrentUICulture = ci;
            // Hilos creados DESPUÉS de este punto toman la cultura por defecto del proceso, no
            // la del hilo que los crea: hay que fijarla también a nivel AppDomain.
            CultureInfo.DefaultThreadCurrentCulture = ci;
            // These defaults are process-wide, and each later SetLanguage call replaces them with
            // the new culture. They are assigned after the thread-level properties, so if
            // constructing the culture or setting the thread properties throws, the catch exits
            // the block before these two lines run, and the defaults keep their previous values.
            CultureInfo.DefaultThreadCurrentUICulture = ci;
        }
        catch { /* culture no disponible: nada que cambiar */ }
    }

    /// <summary>
    /// Returns the culture code of the active language by scanning Idiomas for the entry whose Lang
    /// equals Current. First throws when nothing matches, but Current only ever holds values that
    /// appear in Idiomas, so a match is found. A new language must be added both to the switch in
    /// SetLanguage and to Idiomas to keep that true. Example: after SetLanguage("ja") this returns
    /// "ja"; after SetLanguage("de") it returns "es".
    /// </summary>
    public static string Code => Idiomas.First(i => i.Lang == Current).Code;

    /// <summary>Obtiene la traducción; si falta en el idioma activo, cae al español; si falta
    /// la key, devuelve la propia key (visible y fácil de detectar en QA).</summary>
    public static string T(string key)
    {
        // The key is resolved first, then the column, then the Spanish fallback. An unknown key
        // returns the key string itself, so T("Foo") puts "Foo" on screen, while a null key makes
        // TryGetValue throw ArgumentNullException instead of falling back. Keys use the
        // dictionary's default ordinal comparer, so "st_listo" does not find "St_Listo". The
        // catalog is built with indexer initializers, which overwrite rather than throw when the
        // same key is assigned twice, so the last array written for a key is the one returned.
        if (!S.TryGetValue(key, out var arr)) return key;
        // The column index is the enum's underlying integer. The catalog therefore relies on
        // AppLang's numeric values matching the column order es, en, fr, zh, ja, tr, sv that every
        // array follows. Reordering the enum or the array columns without changing the other would
        // show the wrong language, and no error would be raised.
        var i = (int)Current;
        // Falls back to column 0 when the index is beyond the array's length or the entry at that
        // index is null. An empty string is not null, so it is returned and shows as an empty
        // label. Example: with an index of 2, a seven-element array yields its third entry; if
        // that entry were null, the Spanish text in column 0 comes back instead. A two-element
        // array would return column 0 for any index of 2 or more.
        return (i < arr.Length && arr[i] != null) ? arr[i] : arr[0];
    }

    /// <summary>T() con formato string-style (solo {0}, {1}, nunca concatenación a mano).</summary>
    public static string F(string key, params object[] args)
    {
        // string.Format uses the thread's CurrentCulture, which SetLanguage sets, so numbers and
        // dates in args follow the chosen language. A translation may reorder its placeholders,
        // but it must only reference indices that args supplies. Example: F("St_Generando", 3)
        // passes one argument while the text contains {1}, so string.Format throws
        // FormatException; under es the catch then returns the raw "Generando miniaturas…
        // {0}/{1}". Extra args are ignored. A stray brace in a translation, or a null args array,
        // also ends in the catch, which repeats the T lookup and returns the unformatted text.
        try { return string.Format(T(key), args); }
        catch { return T(key); } // formato mal armado: mejor mostrar el texto crudo que crashear
    }

    /// <summary>Todas las keys del catálogo (App las pone en los recursos para la XAML).</summary>
    public static IEnumerable<string> Keys => S.Keys;

    /// <summary>Pluralización mínima: "1 modelo" vs "{n} modelos".</summary>
    public static string Modelos(int n) => n == 1 ? T("Cnt_Modelo") : F("Cnt_Modelos", n);

    // Arma un array de traducciones (una por idioma) de forma legible. Helper del catálogo de abajo.
    private static string[] A(params string[] xs) => xs;

    /// <summary>Idiomas disponibles (código interno, código de cultura y nombre nativo —
    /// cada nombre se escribe en SU PROPIO idioma, convención estándar de selectores de idioma).</summary>
    public static readonly (AppLang Lang, string Code, string Display)[] Idiomas =
    {
        (AppLang.es, "es", "Español"), (AppLang.en, "en", "English"),
        (AppLang.fr, "fr", "Français"), (AppLang.zh, "zh", "中文"),
        (AppLang.ja, "ja", "日本語"), (AppLang.tr, "tr", "Türkçe"),
        (AppLang.sv, "sv", "Svenska"),
    };

    // ==================================================================================
    // CATÁLOGO DE TRADUCCIONES — ES · EN · FR · ZH · JA · TR · SV
    // ==================================================================================
    //
    // Orden de columnas de todos los arrays: { es, en, fr, zh, ja, tr, sv } — igual al orden
    // de Loc.Idiomas. Un valor `null` en un idioma hace que ese idioma use el español como
    // fallback (ver T()); una key ausente muestra la propia key como último recurso visible.

    private static readonly Dictionary<string, string[]> S = new()
    {
        // -------- App principal: toolbar · footer · acciones generales --------
        ["App_Subtitle"] = A(
            "Visor de STL y 3MF para impresión 3D",
            "STL and 3MF viewer for 3D printing",
            "Visionneuse STL et 3MF pour l'impression 3D",
            "用于3D打印的 STL 和 3MF 查看器",
            "3Dプリント用 STL・3MF ビューア",
            "3D baskı için STL ve 3MF görüntüleyici",
            "STL- och 3MF-visare för 3D-utskrift"),
        ["Btn_Comprar"] = A(
            "🛒  Comprar insumos",
            "🛒  Buy supplies",
            "🛒  Acheter des fournitures",
            "🛒  购买耗材",
            "🛒  消耗品を購入",
            "🛒  Malzeme satın al",
            "🛒  Köp material"),
        ["Btn_Ayuda"] = A("Ayuda", "Help", "Aide", "帮助", "ヘルプ", "Yardım", "Hjälp"),
        ["Btn_Acerca"] = A(
            "ℹ\uFE0F  Acerca de",
            "ℹ\uFE0F  About",
            "ℹ\uFE0F  À propos",
            "ℹ\uFE0F  关于",
            "ℹ\uFE0F  情報",
            "ℹ\uFE0F  Hakkında",
            "ℹ\uFE0F  Om"),
        ["Btn_Contacto"] = A(
            "💬  Contáctenos",
            "💬  Contact us",
            "💬  Contactez-nous",
            "💬  联系我们",
            "💬  お問い合わせ",
            "💬  Bize ulaşın",
            "💬  Kontakta oss"),

        ["Tip_Tema"] = A(
            "Cambiar tema claro/oscuro",
            "Toggle light/dark theme",
            "Basculer thème clair/sombre",
            "切换浅色/深色主题",
            "ライト/ダークテーマ切替",
            "Açık/koyu tema değiştir",
            "Växla ljust/mörkt tema"),
        ["Tip_TemaClaro"] = A(
            "Cambiar a tema claro",
            "Switch to light theme",
            "Passer au thème clair",
            "切换到浅色主题",
            "ライトテーマに切替",
            "Açık temaya geç",
            "Byt till ljust tema"),
        ["Tip_TemaOscuro"] = A(
            "Cambiar a tema oscuro",
            "Switch to dark theme",
            "Passer au thème sombre",
            "切换到深色主题",
            "ダークテーマに切替",
            "Koyu temaya geç",
            "Byt till mörkt tema"),
        ["Tip_Min"] = A("Minimizar", "Minimize", "Réduire", "最小化", "最小化", "Simge durumuna küçült", "Minimera"),
        ["Tip_MaxRestore"] = A(
            "Maximizar / Restaurar",
            "Maximize / Restore",
            "Agrandir / Restaurer",
            "最大化 / 还原",
            "最大化 / 元に戻す",
            "Ekranı kapla / Geri yükle",
            "Maximera / Återställ"),
        ["Tip_Cerrar"] = A("Cerrar", "Close", "Fermer", "关闭", "閉じる", "Kapat", "Stäng"),
        ["Tip_Contacto"] = A(
            "Consultar por WhatsApp",
            "Ask via WhatsApp",
            "Consulter via WhatsApp",
            "通过 WhatsApp 咨询",
            "WhatsAppで問い合わせ",
            "WhatsApp ile sor",
            "Fråga via WhatsApp"),
        ["Tip_Idioma"] = A("Idioma", "Language", "Langue", "语言", "言語", "Dil", "Språk"),

        ["Btn_ElegirCarpeta"] = A(
            "📁  Elegir carpeta",
            "📁  Choose folder",
            "📁  Choisir un dossier",
            "📁  选择文件夹",
            "📁  フォルダを選択",
            "📁  Klasör seç",
            "📁  Välj mapp"),
        ["Tip_Historial"] = A(
            "Carpetas recientes",
            "Recent folders",
            "Dossiers récents",
            "最近的文件夹",
            "最近のフォルダ",
            "Son klasörler",
            "Senaste mappar"),
        ["Tip_3Drop"] = A(
            "Buscar modelos en 3Drop",
            "Search models on 3Drop",
            "Rechercher des modèles sur 3Drop",
            "在 3Drop 搜索模型",
            "3Dropでモデルを検索",
            "3Drop'ta model ara",
            "Sök modeller på 3Drop"),
        ["Folder_Placeholder"] = A(
            "Elegí una carpeta con archivos STL y 3MF…",
            "Choose a folder with STL and 3MF files…",
            "Choisissez un dossier avec des fichiers STL et 3MF…",
            "选择包含 STL 和 3MF 文件的文件夹…",
            "STL・3MFファイルのフォルダを選択…",
            "STL ve 3MF dosyaları olan bir klasör seçin…",
            "Välj en mapp med STL- och 3MF-filer…"),
        ["Search_Placeholder"] = A(
            "🔍  Buscar…",
            "🔍  Search…",
            "🔍  Rechercher…",
            "🔍  搜索…",
            "🔍  検索…",
            "🔍  Ara…",
            "🔍  Sök…"),
        ["Btn_Actualizar"] = A(
            "↻  Actualizar",
            "↻  Refresh",
            "↻  Actualiser",
            "↻  刷新",
            "↻  更新",
            "↻  Yenile",
            "↻  Uppdatera"),
        ["Btn_ExportPdf"] = A(
            "📄  Exportar PDF",
            "📄  Export PDF",
            "📄  Exporter PDF",
            "📄  导出 PDF",
            "📄  PDF出力",
            "📄  PDF dışa aktar",
            "📄  Exportera PDF"),
        ["Tip_ExportPdf"] = A(
            "Genera un PDF A4 estilo impresión con las miniaturas",
            "Creates a print-style A4 PDF with the thumbnails",
            "Crée un PDF A4 style impression avec les miniatures",
            "生成带缩略图的 A4 打印样式 PDF",
            "サムネイル付きA4印刷用PDFを生成",
            "Küçük resimlerle A4 baskı PDF'i oluşturur",
            "Skapar en A4-PDF i utskriftsstil med miniatyrer"),
        ["Btn_ExportWeb"] = A(
            "🌐  Exportar Web",
            "🌐  Export Web",
            "🌐  Exporter Web",
            "🌐  导出网页",
            "🌐  Web出力",
            "🌐  Web dışa aktar",
            "🌐  Exportera webb"),
        ["Tip_ExportWeb"] = A(
            "Genera un sitio web (HTML) con buscador y las miniaturas",
            "Creates a website (HTML) with search and thumbnails",
            "Crée un site web (HTML) avec recherche et miniatures",
            "生成带搜索和缩略图的网站(HTML)",
            "検索とサムネイル付きWebサイト(HTML)を生成",
            "Arama ve küçük resimlerle web sitesi (HTML) oluşturur",
            "Skapar en webbplats (HTML) med sökning och miniatyrer"),

        // -------- Estados de carpeta (StatusText) e ícono rápido por carpeta --------
        ["Btn_Entrar"] = A("📂  Entrar", "📂  Open", "📂  Entrer", "📂  进入", "📂  開く", "📂  Gir", "📂  Öppna"),
        ["Tip_Entrar"] = A(
            "Entrar y ver los modelos de este contenedor",
            "Open and view the models in this container",
            "Entrer et voir les modèles de ce conteneur",
            "进入并查看此容器中的模型",
            "このコンテナのモデルを開いて表示",
            "Bu kapsayıcıdaki modelleri aç ve gör",
            "Öppna och se modellerna i behållaren"),
        ["Empty_Title"] = A(
            "Todavía no hay modelos para mostrar",
            "No models to show yet",
            "Aucun modèle à afficher pour l'instant",
            "还没有可显示的模型",
            "表示するモデルがまだありません",
            "Henüz gösterilecek model yok",
            "Inga modeller att visa ännu"),
        ["Empty_Sub"] = A(
            "Elegí una carpeta y voy a buscar todos los .stl y .3mf (incluso dentro de .zip), aunque estén en subcarpetas.",
            "Choose a folder and I'll find every .stl and .3mf (even inside .zip), including subfolders.",
            "Choisissez un dossier et je trouverai tous les .stl et .3mf (même dans les .zip), y compris les sous-dossiers.",
            "选择一个文件夹，我会找到所有 .stl 和 .3mf（甚至 .zip 内），包括子文件夹。",
            "フォルダを選ぶと、サブフォルダや.zip内も含めすべての.stl・.3mfを探します。",
            "Bir klasör seçin; alt klasörler ve .zip içindekiler dahil tüm .stl ve .3mf dosyalarını bulurum.",
            "Välj en mapp så hittar jag alla .stl och .3mf (även i .zip), inklusive undermappar."),
        ["Card_Render"] = A("Renderizando…", "Rendering…", "Rendu…", "渲染中…", "レンダリング中…", "Oluşturuluyor…", "Renderar…"),
        ["Card_SinPreview"] = A("Sin vista previa", "No preview", "Aucun aperçu", "无预览", "プレビューなし", "Önizleme yok", "Ingen förhandsvisning"),
        ["Tip_Zoom"] = A("Ver más grande", "View larger", "Voir en grand", "查看大图", "拡大表示", "Daha büyük gör", "Visa större"),
        ["Tip_Borrar"] = A(
            "Borrar miniatura o archivo…",
            "Delete thumbnail or file…",
            "Supprimer la miniature ou le fichier…",
            "删除缩略图或文件…",
            "サムネイルまたはファイルを削除…",
            "Küçük resmi veya dosyayı sil…",
            "Ta bort miniatyr eller fil…"),
        ["Btn_Abrir"] = A("Abrir", "Open", "Ouvrir", "打开", "開く", "Aç", "Öppna"),
        ["Btn_Importar"] = A("Importar", "Import", "Importer", "导入", "インポート", "İçe aktar", "Importera"),
        ["Tip_Abrir"] = A(
            "Abrir el archivo en tu programa de impresión 3D",
            "Open the file in your 3D printing program",
            "Ouvrir le fichier dans votre logiciel d'impression 3D",
            "在你的3D打印程序中打开文件",
            "3Dプリントソフトでファイルを開く",
            "Dosyayı 3D baskı programında aç",
            "Öppna filen i ditt 3D-utskriftsprogram"),
        ["Tip_Importar"] = A(
            "Importar al programa ya abierto (requiere 'instancia única' en Bambu Studio)",
            "Import into the already-open program (requires 'single instance' in Bambu Studio)",
            "Importer dans le programme déjà ouvert (nécessite « instance unique » dans Bambu Studio)",
            "导入到已打开的程序（Bambu Studio 需启用“单实例”）",
            "起動中のソフトへインポート（Bambu Studioで「単一インスタンス」が必要）",
            "Zaten açık programa aktar (Bambu Studio'da 'tek örnek' gerekir)",
            "Importera till redan öppet program (kräver 'enkel instans' i Bambu Studio)"),
        ["Btn_VerModelos"] = A(
            "👁  Ver modelos",
            "👁  View models",
            "👁  Voir les modèles",
            "👁  查看模型",
            "👁  モデルを見る",
            "👁  Modelleri gör",
            "👁  Visa modeller"),
        ["Tip_VerCarpetaVentana"] = A(
            "Abrir la ventana con todos los modelos de la carpeta",
            "Open the window with all models in the folder",
            "Ouvrir la fenêtre avec tous les modèles du dossier",
            "打开包含该文件夹所有模型的窗口",
            "フォルダ内の全モデルのウィンドウを開く",
            "Klasördeki tüm modellerin penceresini aç",
            "Öppna fönstret med alla modeller i mappen"),
        ["Tip_VerCarpeta"] = A(
            "Ver todos los modelos de esta carpeta",
            "View all models in this folder",
            "Voir tous les modèles de ce dossier",
            "查看此文件夹的所有模型",
            "このフォルダの全モデルを見る",
            "Bu klasördeki tüm modelleri gör",
            "Visa alla modeller i mappen"),

        // -------- Menú contextual (Ctx_*) --------
        ["Ctx_VerCarpeta"] = A(
            "👁 Ver todos los modelos de la carpeta",
            "👁 View all models in the folder",
            "👁 Voir tous les modèles du dossier",
            "👁 查看文件夹中的所有模型",
            "👁 フォルダの全モデルを見る",
            "👁 Klasördeki tüm modelleri gör",
            "👁 Visa alla modeller i mappen"),
        ["Ctx_AbrirContenedora"] = A(
            "Abrir carpeta contenedora",
            "Open containing folder",
            "Ouvrir le dossier contenant",
            "打开所在文件夹",
            "含まれるフォルダを開く",
            "İçeren klasörü aç",
            "Öppna innehållande mapp"),
        ["Ctx_AbrirImpresion"] = A(
            "📂 Abrir en programa de impresión 3D",
            "📂 Open in 3D printing program",
            "📂 Ouvrir dans le logiciel d'impression 3D",
            "📂 在3D打印程序中打开",
            "📂 3Dプリントソフトで開く",
            "📂 3D baskı programında aç",
            "📂 Öppna i 3D-utskriftsprogram"),
        ["Ctx_ImportarSesion"] = A(
            "➕ Importar a la sesión abierta",
            "➕ Import into the open session",
            "➕ Importer dans la session ouverte",
            "➕ 导入到已打开的会话",
            "➕ 開いているセッションにインポート",
            "➕ Açık oturuma aktar",
            "➕ Importera till öppen session"),
        ["Ctx_CopiarRuta"] = A("Copiar ruta", "Copy path", "Copier le chemin", "复制路径", "パスをコピー", "Yolu kopyala", "Kopiera sökväg"),

        // -------- Licencia · insignia de la toolbar --------
        ["Lic_Free"] = A(
            "Versión Free · Activar Pro",
            "Free version · Activate Pro",
            "Version gratuite · Activer Pro",
            "免费版 · 激活 Pro",
            "無料版 · Proを有効化",
            "Ücretsiz sürüm · Pro'yu etkinleştir",
            "Gratisversion · Aktivera Pro"),
        ["Lic_Pro"] = A("★ PRO", "★ PRO", "★ PRO", "★ PRO", "★ PRO", "★ PRO", "★ PRO"),
        ["Tip_Lic"] = A(
            "Gestionar licencia",
            "Manage license",
            "Gérer la licence",
            "管理许可证",
            "ライセンス管理",
            "Lisansı yönet",
            "Hantera licens"),

        // -------- Barra de estado y diálogos del código --------
        ["St_Listo"] = A("Listo", "Ready", "Prêt", "就绪", "準備完了", "Hazır", "Klar"),
        ["St_Buscando"] = A(
            "Buscando archivos STL, 3MF y ZIP…",
            "Searching STL, 3MF and ZIP files…",
            "Recherche des fichiers STL, 3MF et ZIP…",
            "正在搜索 STL、3MF 和 ZIP 文件…",
            "STL・3MF・ZIPファイルを検索中…",
            "STL, 3MF ve ZIP dosyaları aranıyor…",
            "Söker STL-, 3MF- och ZIP-filer…"),
        ["St_ErrorLeer"] = A(
            "Error al leer la carpeta: {0}",
            "Error reading the folder: {0}",
            "Erreur de lecture du dossier : {0}",
            "读取文件夹出错：{0}",
            "フォルダの読み取りエラー：{0}",
            "Klasör okunurken hata: {0}",
            "Fel vid läsning av mappen: {0}"),
        ["St_Encontrados"] = A(
            "{0} modelo(s){1}. Generando miniaturas…",
            "{0} model(s){1}. Generating thumbnails…",
            "{0} modèle(s){1}. Génération des miniatures…",
            "{0} 个模型{1}。正在生成缩略图…",
            "{0} 個のモデル{1}。サムネイル生成中…",
            "{0} model{1}. Küçük resimler oluşturuluyor…",
            "{0} modell(er){1}. Skapar miniatyrer…"),
        ["St_Generando"] = A(
            "Generando miniaturas… {0}/{1}",
            "Generating thumbnails… {0}/{1}",
            "Génération des miniatures… {0}/{1}",
            "正在生成缩略图… {0}/{1}",
            "サムネイル生成中… {0}/{1}",
            "Küçük resimler oluşturuluyor… {0}/{1}",
            "Skapar miniatyrer… {0}/{1}"),
        ["St_NoModelos"] = A(
            "No se encontraron modelos STL/3MF (ni dentro de .zip) en esa carpeta.",
            "No STL/3MF models found (not even inside .zip) in that folder.",
            "Aucun modèle STL/3MF trouvé (même dans les .zip) dans ce dossier.",
            "该文件夹中未找到 STL/3MF 模型（.zip 内也没有）。",
            "そのフォルダにSTL/3MFモデルが見つかりません（.zip内も含む）。",
            "Bu klasörde STL/3MF modeli bulunamadı (.zip içinde bile).",
            "Inga STL/3MF-modeller hittades (inte ens i .zip) i mappen."),
        ["St_ResumenRaiz"] = A(
            "{0} modelo(s) STL/3MF{1} · {2} con vista previa · usá «Abrir» o «Importar»",
            "{0} STL/3MF model(s){1} · {2} with preview · use \"Open\" or \"Import\"",
            "{0} modèle(s) STL/3MF{1} · {2} avec aperçu · utilisez « Ouvrir » ou « Importer »",
            "{0} 个 STL/3MF 模型{1} · {2} 个有预览 · 使用“打开”或“导入”",
            "{0} 個のSTL/3MFモデル{1} · プレビュー{2}件 · 「開く」か「インポート」を使用",
            "{0} STL/3MF modeli{1} · {2} önizlemeli · \"Aç\" veya \"İçe aktar\" kullanın",
            "{0} STL/3MF-modell(er){1} · {2} med förhandsvisning · använd \"Öppna\" eller \"Importera\""),
        ["St_ResumenZip"] = A(
            "{0} · {1} modelo(s) en este nivel · {2} con vista previa",
            "{0} · {1} model(s) at this level · {2} with preview",
            "{0} · {1} modèle(s) à ce niveau · {2} avec aperçu",
            "{0} · 此层级 {1} 个模型 · {2} 个有预览",
            "{0} · この階層に{1}個 · プレビュー{2}件",
            "{0} · bu düzeyde {1} model · {2} önizlemeli",
            "{0} · {1} modell(er) på denna nivå · {2} med förhandsvisning"),
        ["St_ZipsExplorar"] = A(
            " · {0} .zip para explorar",
            " · {0} .zip to explore",
            " · {0} .zip à explorer",
            " · {0} 个 .zip 待浏览",
            " · 探索できる.zip {0}個",
            " · keşfedilecek {0} .zip",
            " · {0} .zip att utforska"),
        ["St_RutaCopiada"] = A(
            "Ruta copiada al portapapeles ✅",
            "Path copied to clipboard ✅",
            "Chemin copié dans le presse-papiers ✅",
            "路径已复制到剪贴板 ✅",
            "パスをクリップボードにコピー ✅",
            "Yol panoya kopyalandı ✅",
            "Sökväg kopierad ✅"),
        ["St_RegenMini"] = A(
            "Regenerando miniatura de {0}…",
            "Regenerating thumbnail of {0}…",
            "Régénération de la miniature de {0}…",
            "正在重新生成 {0} 的缩略图…",
            "{0} のサムネイルを再生成中…",
            "{0} küçük resmi yeniden oluşturuluyor…",
            "Återskapar miniatyr för {0}…"),
        ["St_MiniRegen"] = A(
            "Miniatura regenerada ✅",
            "Thumbnail regenerated ✅",
            "Miniature régénérée ✅",
            "缩略图已重新生成 ✅",
            "サムネイルを再生成しました ✅",
            "Küçük resim yeniden oluşturuldu ✅",
            "Miniatyr återskapad ✅"),
        ["St_EnZipQuitado"] = A(
            "{0} está dentro de un .zip: lo quité de la vista (el .zip no se modifica).",
            "{0} is inside a .zip: removed from view (the .zip is not modified).",
            "{0} est dans un .zip : retiré de la vue (le .zip n'est pas modifié).",
            "{0} 在 .zip 内：已从视图移除（.zip 未更改）。",
            "{0} は.zip内です：表示から削除しました（.zipは変更しません）。",
            "{0} bir .zip içinde: görünümden kaldırıldı (.zip değişmez).",
            "{0} finns i en .zip: borttagen från vyn (.zip ändras inte)."),
        ["St_Papelera"] = A(
            "{0} enviado a la Papelera y quitado de la grilla ✅",
            "{0} sent to Recycle Bin and removed from the grid ✅",
            "{0} envoyé à la Corbeille et retiré de la grille ✅",
            "{0} 已移到回收站并从网格中移除 ✅",
            "{0} をごみ箱に移動し一覧から削除 ✅",
            "{0} Geri Dönüşüm Kutusu'na gönderildi ve ızgaradan kaldırıldı ✅",
            "{0} skickad till papperskorgen och borttagen ✅"),
        ["St_GenPdf"] = A(
            "Generando PDF…",
            "Generating PDF…",
            "Génération du PDF…",
            "正在生成 PDF…",
            "PDF生成中…",
            "PDF oluşturuluyor…",
            "Skapar PDF…"),
        ["St_PdfHecho"] = A(
            "PDF generado: {0}",
            "PDF created: {0}",
            "PDF créé : {0}",
            "已生成 PDF：{0}",
            "PDF生成: {0}",
            "PDF oluşturuldu: {0}",
            "PDF skapad: {0}"),
        ["St_PdfError"] = A(
            "Error al generar el PDF.",
            "Error creating the PDF.",
            "Erreur lors de la création du PDF.",
            "生成 PDF 出错。",
            "PDF生成エラー。",
            "PDF oluşturulurken hata.",
            "Fel vid skapande av PDF."),
        ["St_GenWeb"] = A(
            "Generando sitio web…",
            "Generating website…",
            "Génération du site web…",
            "正在生成网站…",
            "Webサイト生成中…",
            "Web sitesi oluşturuluyor…",
            "Skapar webbplats…"),
        ["St_WebHecho"] = A(
            "Sitio web generado en: {0}",
            "Website created at: {0}",
            "Site web créé dans : {0}",
            "网站已生成于：{0}",
            "Webサイト生成: {0}",
            "Web sitesi oluşturuldu: {0}",
            "Webbplats skapad i: {0}"),
        ["St_WebError"] = A(
            "Error al generar el sitio web.",
            "Error creating the website.",
            "Erreur lors de la création du site web.",
            "生成网站出错。",
            "Webサイト生成エラー。",
            "Web sitesi oluşturulurken hata.",
            "Fel vid skapande av webbplatsen."),

        ["Dlg_SinMiniaturas"] = A(
            "Todavía no hay miniaturas generadas para exportar.",
            "No thumbnails generated to export yet.",
            "Aucune miniature générée à exporter pour l'instant.",
            "还没有可导出的缩略图。",
            "エクスポートできるサムネイルがまだありません。",
            "Dışa aktarılacak küçük resim yok.",
            "Inga miniatyrer att exportera ännu."),
        ["Dlg_PdfOk"] = A(
            "PDF generado correctamente:\n{0}\n\n¿Abrirlo ahora?",
            "PDF created successfully:\n{0}\n\nOpen it now?",
            "PDF créé avec succès :\n{0}\n\nL'ouvrir maintenant ?",
            "PDF 生成成功：\n{0}\n\n现在打开吗？",
            "PDFを作成しました:\n{0}\n\n今すぐ開きますか？",
            "PDF başarıyla oluşturuldu:\n{0}\n\nŞimdi açılsın mı?",
            "PDF skapad:\n{0}\n\nÖppna nu?"),
        ["Dlg_PdfError"] = A(
            "No pude generar el PDF:\n{0}",
            "Could not create the PDF:\n{0}",
            "Impossible de créer le PDF :\n{0}",
            "无法生成 PDF：\n{0}",
            "PDFを作成できませんでした:\n{0}",
            "PDF oluşturulamadı:\n{0}",
            "Kunde inte skapa PDF:\n{0}"),
        ["Dlg_WebOk"] = A(
            "Sitio web generado correctamente en:\n{0}\n\n¿Abrirlo en el navegador?",
            "Website created successfully at:\n{0}\n\nOpen it in the browser?",
            "Site web créé avec succès dans :\n{0}\n\nL'ouvrir dans le navigateur ?",
            "网站生成成功：\n{0}\n\n在浏览器中打开吗？",
            "Webサイトを作成しました:\n{0}\n\nブラウザで開きますか？",
            "Web sitesi başarıyla oluşturuldu:\n{0}\n\nTarayıcıda açılsın mı?",
            "Webbplats skapad i:\n{0}\n\nÖppna i webbläsaren?"),
        ["Dlg_WebError"] = A(
            "No pude generar el sitio web:\n{0}",
            "Could not create the website:\n{0}",
            "Impossible de créer le site web :\n{0}",
            "无法生成网站：\n{0}",
            "Webサイトを作成できませんでした:\n{0}",
            "Web sitesi oluşturulamadı:\n{0}",
            "Kunde inte skapa webbplatsen:\n{0}"),
        ["Dlg_NoBorrar"] = A(
            "No pude borrar el archivo:\n{0}",
            "Could not delete the file:\n{0}",
            "Impossible de supprimer le fichier :\n{0}",
            "无法删除文件：\n{0}",
            "ファイルを削除できませんでした:\n{0}",
            "Dosya silinemedi:\n{0}",
            "Kunde inte ta bort filen:\n{0}"),
        ["Dlg_NoAbrirCarpeta"] = A(
            "No pude abrir la carpeta:\n{0}",
            "Could not open the folder:\n{0}",
            "Impossible d'ouvrir le dossier :\n{0}",
            "无法打开文件夹：\n{0}",
            "フォルダを開けませんでした:\n{0}",
            "Klasör açılamadı:\n{0}",
            "Kunde inte öppna mappen:\n{0}"),
        ["Dlg_CarpetaNoExiste"] = A(
            "Esa carpeta ya no existe:\n{0}",
            "That folder no longer exists:\n{0}",
            "Ce dossier n'existe plus :\n{0}",
            "该文件夹已不存在：\n{0}",
            "そのフォルダは存在しません:\n{0}",
            "Bu klasör artık yok:\n{0}",
            "Mappen finns inte längre:\n{0}"),
        ["Dlg_TituloElegir"] = A(
            "Elegí la carpeta con tus archivos STL y 3MF",
            "Choose the folder with your STL and 3MF files",
            "Choisissez le dossier avec vos fichiers STL et 3MF",
            "选择包含 STL 和 3MF 文件的文件夹",
            "STL・3MFファイルのあるフォルダを選択",
            "STL ve 3MF dosyalarınızın olduğu klasörü seçin",
            "Välj mappen med dina STL- och 3MF-filer"),

        // -------- Diálogos compartidos: comprar insumos · destino PDF/Web · recientes --------
        ["Btn_Cancelar"] = A("Cancelar", "Cancel", "Annuler", "取消", "キャンセル", "İptal", "Avbryt"),
        ["Btn_Guardar"] = A("Guardar", "Save", "Enregistrer", "保存", "保存", "Kaydet", "Spara"),
        ["Btn_RestaurarDefecto"] = A(
            "Usar el sitio por defecto",
            "Use default site",
            "Utiliser le site par défaut",
            "使用默认网站",
            "既定のサイトを使う",
            "Varsayılan siteyi kullan",
            "Använd standardwebbplats"),
        ["Ctx_ComprarPersonalizar"] = A(
            "Usar mi propio sitio de compra…",
            "Use my own shopping site…",
            "Utiliser mon propre site d'achat…",
            "使用我自己的购买网站…",
            "自分の購入サイトを使う…",
            "Kendi alışveriş sitemi kullan…",
            "Använd min egen köpsajt…"),
        ["Dlg_Shop_Titulo"] = A(
            "Sitio de compra de insumos",
            "Supplies shopping site",
            "Site d'achat de fournitures",
            "耗材购买网站",
            "消耗品の購入サイト",
            "Malzeme alışveriş sitesi",
            "Sajt för att köpa material"),
        ["Dlg_Shop_Msg"] = A(
            "Pegá la URL de tu tienda o lugar de compra. Dejalo vacío para usar el sitio de GarnoLin.",
            "Paste the URL of your store or shopping site. Leave it empty to use the GarnoLin site.",
            "Collez l'URL de votre boutique. Laissez vide pour utiliser le site GarnoLin.",
            "粘贴你的商店或购买网站的网址。留空则使用 GarnoLin 网站。",
            "あなたのショップURLを貼り付けてください。空欄ならGarnoLinのサイトを使用します。",
            "Mağaza veya alışveriş sitenizin URL'sini yapıştırın. Boş bırakırsanız GarnoLin sitesi kullanılır.",
            "Klistra in URL:en till din butik. Lämna tomt för att använda GarnoLin:s sajt."),
        ["Tip_ComprarConfig"] = A(
            "Clic derecho para usar tu propio sitio de compra",
            "Right-click to use your own shopping site",
            "Clic droit pour utiliser votre propre site d'achat",
            "右键使用你自己的购买网站",
            "右クリックで自分の購入サイトを使用",
            "Kendi alışveriş sitenizi kullanmak için sağ tıklayın",
            "Högerklicka för att använda din egen köpsajt"),
        ["Tip_FolderClick"] = A(
            "Clic para elegir carpeta",
            "Click to choose folder",
            "Cliquez pour choisir un dossier",
            "点击选择文件夹",
            "クリックしてフォルダを選択",
            "Klasör seçmek için tıklayın",
            "Klicka för att välja mapp"),
        ["Dlg_DestinoPdf"] = A(
            "Elegí la carpeta de destino del PDF",
            "Choose the destination folder for the PDF",
            "Choisissez le dossier de destination du PDF",
            "选择 PDF 的目标文件夹",
            "PDFの保存先フォルダを選択",
            "PDF için hedef klasörü seçin",
            "Välj målmapp för PDF"),
        ["Dlg_DestinoWeb"] = A(
            "Elegí la carpeta donde crear el sitio web",
            "Choose the folder to create the website in",
            "Choisissez le dossier où créer le site web",
            "选择创建网站的文件夹",
            "Webサイトを作成するフォルダを選択",
            "Web sitesinin oluşturulacağı klasörü seçin",
            "Välj mapp för webbplatsen"),
        ["Dlg_Recientes_Vacio"] = A(
            "(sin carpetas recientes)",
            "(no recent folders)",
            "(aucun dossier récent)",
            "（无最近文件夹）",
            "（最近のフォルダなし）",
            "(son klasör yok)",
            "(inga senaste mappar)"),
        ["Dlg_LimpiarHistorial"] = A("Limpiar historial", "Clear history", "Effacer l'historique", "清除历史", "履歴を消去", "Geçmişi temizle", "Rensa historik"),

        // -------- Párrafo de error reusado por varios diálogos --------
        ["Ups"] = A(
            "Ups, algo salió mal:\n\n{0}",
            "Oops, something went wrong:\n\n{0}",
            "Oups, une erreur s'est produite :\n\n{0}",
            "哎呀，出错了：\n\n{0}",
            "エラーが発生しました:\n\n{0}",
            "Bir şeyler ters gitti:\n\n{0}",
            "Hoppsan, något gick fel:\n\n{0}"),

        // -------- Diálogo Pro --------
        ["Pro_Titulo"] = A(
            "Esta es una función Pro",
            "This is a Pro feature",
            "C'est une fonction Pro",
            "这是 Pro 功能",
            "これはPro機能です",
            "Bu bir Pro özelliğidir",
            "Detta är en Pro-funktion"),
        ["Pro_Detalle"] = A(
            "«{0}» está disponible en la versión Pro.",
            "\"{0}\" is available in the Pro version.",
            "« {0} » est disponible dans la version Pro.",
            "“{0}”在 Pro 版本中可用。",
            "「{0}」はPro版で利用できます。",
            "\"{0}\" Pro sürümünde kullanılabilir.",
            "\"{0}\" är tillgängligt i Pro-versionen."),
        ["Pro_Sub"] = A(
            "Desbloqueá todas las funciones con la licencia Pro de GarnoLin.",
            "Unlock all features with the GarnoLin Pro license.",
            "Débloquez toutes les fonctions avec la licence Pro GarnoLin.",
            "使用 GarnoLin Pro 许可证解锁所有功能。",
            "GarnoLin Proライセンスで全機能を解除。",
            "GarnoLin Pro lisansıyla tüm özellikleri açın.",
            "Lås upp alla funktioner med GarnoLin Pro-licensen."),
        ["Pro_Comprar"] = A(
            "🛒  Comprar licencia Pro",
            "🛒  Buy Pro license",
            "🛒  Acheter la licence Pro",
            "🛒  购买 Pro 许可证",
            "🛒  Proライセンスを購入",
            "🛒  Pro lisansı satın al",
            "🛒  Köp Pro-licens"),
        ["Pro_Activar"] = A(
            "📄  Ya tengo mi licencia (.lic)",
            "📄  I already have my license (.lic)",
            "📄  J'ai déjà ma licence (.lic)",
            "📄  我已有许可证（.lic）",
            "📄  ライセンス(.lic)を持っています",
            "📄  Lisansım var (.lic)",
            "📄  Jag har redan min licens (.lic)"),
        ["Pro_AhoraNo"] = A("Ahora no", "Not now", "Pas maintenant", "以后再说", "後で", "Şimdi değil", "Inte nu"),
        ["Pro_TituloArchivo"] = A(
            "Elegí tu archivo de licencia (.lic)",
            "Choose your license file (.lic)",
            "Choisissez votre fichier de licence (.lic)",
            "选择你的许可证文件（.lic）",
            "ライセンスファイル(.lic)を選択",
            "Lisans dosyanızı seçin (.lic)",
            "Välj din licensfil (.lic)"),
        ["Pro_FiltroArchivo"] = A(
            "Licencia GarnoLin (*.lic)|*.lic|Todos los archivos (*.*)|*.*",
            "GarnoLin license (*.lic)|*.lic|All files (*.*)|*.*",
            "Licence GarnoLin (*.lic)|*.lic|Tous les fichiers (*.*)|*.*",
            "GarnoLin 许可证 (*.lic)|*.lic|所有文件 (*.*)|*.*",
            "GarnoLin ライセンス (*.lic)|*.lic|すべてのファイル (*.*)|*.*",
            "GarnoLin lisansı (*.lic)|*.lic|Tüm dosyalar (*.*)|*.*",
            "GarnoLin-licens (*.lic)|*.lic|Alla filer (*.*)|*.*"),
        ["Pro_ActivadaTitulo"] = A(
            "Licencia Pro activa a nombre de:\n{0} ({1})\n\n¿Querés desactivar esta licencia en este equipo?",
            "Pro license active for:\n{0} ({1})\n\nDeactivate this license on this computer?",
            "Licence Pro active pour :\n{0} ({1})\n\nDésactiver cette licence sur cet ordinateur ?",
            "Pro 许可证已激活：\n{0}（{1}）\n\n在此电脑上停用该许可证吗？",
            "Proライセンス有効:\n{0}（{1}）\n\nこのPCで無効化しますか？",
            "Pro lisansı etkin:\n{0} ({1})\n\nBu bilgisayarda devre dışı bırakılsın mı?",
            "Pro-licens aktiv för:\n{0} ({1})\n\nInaktivera licensen på denna dator?"),

        // -------- Lista de funciones --------
        ["Feat_Pdf"] = A("Exportar PDF", "Export PDF", "Exporter PDF", "导出 PDF", "PDF出力", "PDF dışa aktar", "Exportera PDF"),
        ["Feat_Web"] = A("Exportar Web", "Export Web", "Exporter Web", "导出网页", "Web出力", "Web dışa aktar", "Exportera webb"),
        ["Feat_3D"] = A(
            "Visor 3D interactivo",
            "Interactive 3D viewer",
            "Visionneuse 3D interactive",
            "交互式 3D 查看器",
            "インタラクティブ3Dビューア",
            "Etkileşimli 3D görüntüleyici",
            "Interaktiv 3D-visare"),
        ["Feat_Zip"] = A(
            "Soporte de archivos .zip",
            ".zip file support",
            "Prise en charge des fichiers .zip",
            ".zip 文件支持",
            ".zipファイル対応",
            ".zip dosya desteği",
            ".zip-filstöd"),
        ["Feat_Pro"] = A("Licencia Pro", "Pro license", "Licence Pro", "Pro 许可证", "Proライセンス", "Pro lisansı", "Pro-licens"),
        ["Feat_Favoritos"] = A("Favoritos", "Favorites", "Favoris", "收藏", "お気に入り", "Favoriler", "Favoriter"),
        ["Feat_Conversor"] = A(
            "Conversor 3MF/OBJ → STL",
            "3MF/OBJ → STL converter",
            "Convertisseur 3MF/OBJ → STL",
            "3MF/OBJ → STL 转换器",
            "3MF/OBJ → STL コンバーター",
            "3MF/OBJ → STL dönüştürücü",
            "3MF/OBJ → STL-konverterare"),
        ["Feat_Datos"] = A(
            "Datos técnicos del modelo",
            "Model technical data",
            "Données techniques du modèle",
            "模型技术数据",
            "モデルの技術データ",
            "Model teknik verileri",
            "Modellens tekniska data"),
        ["Feat_Instantanea"] = A(
            "Instantánea de la vista 3D",
            "3D view snapshot",
            "Capture de la vue 3D",
            "3D 视图快照",
            "3Dビューのスナップショット",
            "3D görünüm anlık görüntüsü",
            "Ögonblicksbild av 3D-vy"),
        ["Feat_Copiar"] = A(
            "Copiar la imagen 3D",
            "Copy the 3D image",
            "Copier l'image 3D",
            "复制 3D 图像",
            "3D画像をコピー",
            "3D görüntüyü kopyala",
            "Kopiera 3D-bilden"),
        ["Feat_ArrastrarVisor"] = A(
            "Arrastrar al slicer desde el visor",
            "Drag to slicer from the viewer",
            "Glisser vers le slicer depuis la visionneuse",
            "从查看器拖到切片软件",
            "ビューアからスライサーへドラッグ",
            "Görüntüleyiciden dilimleyiciye sürükle",
            "Dra till slicern från visaren"),
        ["Feat_BorrarVisor"] = A(
            "Borrar desde el visor 3D",
            "Delete from the 3D viewer",
            "Supprimer depuis la visionneuse 3D",
            "从 3D 查看器删除",
            "3Dビューアから削除",
            "3D görüntüleyiciden sil",
            "Ta bort från 3D-visaren"),
        // -------- Progreso de miniaturas --------
        ["Prog_Titulo"] = A(
            "Ten paciencia, se están generando todas las miniaturas….",
            "Please wait, all thumbnails are being generated….",
            "Patientez, toutes les miniatures sont en cours de génération….",
            "请稍候，正在生成所有缩略图….",
            "しばらくお待ちください。すべてのサムネイルを生成中です….",
            "Lütfen bekleyin, tüm küçük resimler oluşturuluyor….",
            "Ha tålamod, alla miniatyrer skapas…."),
        ["Prog_Sub"] = A(
            "El tiempo de demora dependerá del tipo de archivo y recursos de tu equipo.",
            "The time it takes depends on the file type and your computer's resources.",
            "La durée dépend du type de fichier et des ressources de votre ordinateur.",
            "耗时取决于文件类型和你电脑的资源。",
            "所要時間はファイルの種類とPCの性能によります。",
            "Süre, dosya türüne ve bilgisayarınızın kaynaklarına bağlıdır.",
            "Tiden beror på filtypen och datorns resurser."),
        ["Prog_Tarea"] = A(
            "Generando miniaturas",
            "Generating thumbnails",
            "Génération des miniatures",
            "正在生成缩略图",
            "サムネイルを生成中",
            "Küçük resimler oluşturuluyor",
            "Skapar miniatyrer"),
        ["Prog_Minimizar"] = A(
            "Minimizar (seguir en segundo plano)",
            "Minimize (keep working in background)",
            "Réduire (continuer en arrière-plan)",
            "最小化（后台继续）",
            "最小化（バックグラウンドで継続）",
            "Simge durumuna küçült (arka planda devam et)",
            "Minimera (fortsätt i bakgrunden)"),
        ["Prog_SegundoPlano"] = A(
            "Podés minimizar o mover esta ventana y seguir trabajando: las miniaturas se siguen generando y el avance también se ve en la barra de estado.",
            "You can minimize or move this window and keep working: thumbnails keep generating and the progress also shows in the status bar.",
            "Vous pouvez réduire ou déplacer cette fenêtre et continuer à travailler : les miniatures continuent d'être générées et la progression s'affiche aussi dans la barre d'état.",
            "你可以最小化或移动此窗口并继续工作：缩略图会继续生成，进度也会显示在状态栏中。",
            "このウィンドウは最小化や移動ができ、作業を続けられます。サムネイルの生成は続き、進捗はステータスバーにも表示されます。",
            "Bu pencereyi simge durumuna küçültüp veya taşıyıp çalışmaya devam edebilirsiniz: küçük resimler oluşturulmaya devam eder ve ilerleme durum çubuğunda da görünür.",
            "Du kan minimera eller flytta det här fönstret och fortsätta arbeta: miniatyrerna fortsätter att skapas och förloppet visas även i statusfältet."),

        // -------- Vista grande del modelo 3D --------
        ["Zoom_Cargando"] = A(
            "Cargando modelo 3D…",
            "Loading 3D model…",
            "Chargement du modèle 3D…",
            "正在加载 3D 模型…",
            "3Dモデルを読み込み中…",
            "3D model yükleniyor…",
            "Laddar 3D-modell…"),
        ["Zoom_Error"] = A(
            "No pude cargar el modelo 3D.",
            "Could not load the 3D model.",
            "Impossible de charger le modèle 3D.",
            "无法加载 3D 模型。",
            "3Dモデルを読み込めませんでした。",
            "3D model yüklenemedi.",
            "Kunde inte ladda 3D-modellen."),
        ["Zoom_Ayuda"] = A(
            "🖱 Arrastrá para rotar · rueda para zoom · botón central para desplazar · clic derecho para el menú · Esc para cerrar",
            "🖱 Drag to rotate · wheel to zoom · middle button to pan · right-click for menu · Esc to close",
            "🖱 Glissez pour tourner · molette pour zoomer · bouton central pour déplacer · clic droit pour le menu · Échap pour fermer",
            "🖱 拖动旋转 · 滚轮缩放 · 中键平移 · 右键菜单 · Esc 关闭",
            "🖱 ドラッグで回転 · ホイールでズーム · 中ボタンで移動 · 右クリックでメニュー · Escで閉じる",
            "🖱 Döndürmek için sürükle · yakınlaştırmak için tekerlek · kaydırmak için orta düğme · menü için sağ tık · kapatmak için Esc",
            "🖱 Dra för att rotera · hjul för zoom · mittenknapp för att panorera · högerklick för meny · Esc för att stänga"),
        ["Tip_Favorito"] = A(
            "Marcar/quitar favorito",
            "Mark/unmark favorite",
            "Marquer/retirer favori",
            "标记/取消收藏",
            "お気に入りに追加/解除",
            "Favori ekle/çıkar",
            "Markera/avmarkera favorit"),
        ["Zoom_Arrastrar"] = A(
            "Arrastrá al slicer (mantené presionado)",
            "Drag to the slicer (hold down)",
            "Glissez vers le slicer (maintenez)",
            "拖到切片软件（按住）",
            "スライサーへドラッグ（押したまま）",
            "Dilimleyiciye sürükle (basılı tut)",
            "Dra till slicern (håll nere)"),
        ["Zoom_Datos"] = A(
            "Datos técnicos del modelo",
            "Model technical data",
            "Données techniques du modèle",
            "模型技术数据",
            "モデルの技術データ",
            "Model teknik verileri",
            "Modellens tekniska data"),
        ["Zoom_DatosTitulo"] = A(
            "📐 Datos técnicos",
            "📐 Technical data",
            "📐 Données techniques",
            "📐 技术数据",
            "📐 技術データ",
            "📐 Teknik veriler",
            "📐 Tekniska data"),
        ["Zoom_Tipo"] = A("Tipo", "Type", "Type", "类型", "種類", "Tür", "Typ"),
        ["Zoom_Dimensiones"] = A("Dimensiones", "Dimensions", "Dimensions", "尺寸", "寸法", "Boyutlar", "Mått"),
        ["Zoom_Volumen"] = A("Volumen", "Volume", "Volume", "体积", "体積", "Hacim", "Volym"),
        ["Zoom_Area"] = A("Área", "Area", "Surface", "表面积", "表面積", "Alan", "Area"),
        ["Zoom_Triangulos"] = A("Triángulos", "Triangles", "Triangles", "三角面", "三角形", "Üçgenler", "Trianglar"),
        ["Zoom_Tamano"] = A("Tamaño", "Size", "Taille", "大小", "サイズ", "Boyut", "Storlek"),
        ["Zoom_ConvertirStl"] = A(
            "Convertir a STL",
            "Convert to STL",
            "Convertir en STL",
            "转换为 STL",
            "STLに変換",
            "STL'ye dönüştür",
            "Konvertera till STL"),
        ["Zoom_CerrarAyuda"] = A(
            "Clic derecho, Esc o ✕ para cerrar",
            "Right-click, Esc or ✕ to close",
            "Clic droit, Échap ou ✕ pour fermer",
            "右键、Esc 或 ✕ 关闭",
            "右クリック・Esc・✕で閉じる",
            "Sağ tık, Esc veya ✕ ile kapat",
            "Högerklick, Esc eller ✕ för att stänga"),
        ["Zoom_Snapshot"] = A(
            "Usar esta vista como miniatura",
            "Use this view as the thumbnail",
            "Utiliser cette vue comme miniature",
            "将此视图用作缩略图",
            "このビューをサムネイルに使用",
            "Bu görünümü küçük resim olarak kullan",
            "Använd denna vy som miniatyr"),
        ["Zoom_Copiar"] = A(
            "Copiar imagen al portapapeles",
            "Copy image to clipboard",
            "Copier l'image dans le presse-papiers",
            "将图像复制到剪贴板",
            "画像をクリップボードにコピー",
            "Görüntüyü panoya kopyala",
            "Kopiera bild till urklipp"),
        ["Zoom_Copiado"] = A(
            "Imagen copiada al portapapeles.",
            "Image copied to clipboard.",
            "Image copiée dans le presse-papiers.",
            "图像已复制到剪贴板。",
            "画像をクリップボードにコピーしました。",
            "Görüntü panoya kopyalandı.",
            "Bild kopierad till urklipp."),
        ["Zoom_MiniFijada"] = A(
            "¡Miniatura actualizada con esta vista!",
            "Thumbnail updated with this view!",
            "Miniature mise à jour avec cette vue !",
            "缩略图已用此视图更新！",
            "このビューでサムネイルを更新しました！",
            "Küçük resim bu görünümle güncellendi!",
            "Miniatyren uppdaterades med denna vy!"),

        // -------- Favoritos, íconos de carpeta y conversor --------
        ["Tip_SoloFavoritos"] = A(
            "Mostrar solo favoritos",
            "Show only favorites",
            "Afficher seulement les favoris",
            "仅显示收藏",
            "お気に入りのみ表示",
            "Sadece favorileri göster",
            "Visa endast favoriter"),
        ["Tip_Conversor"] = A(
            "Conversor 3MF/OBJ → STL",
            "Converter 3MF/OBJ → STL",
            "Convertisseur 3MF/OBJ → STL",
            "转换器 3MF/OBJ → STL",
            "コンバーター 3MF/OBJ → STL",
            "Dönüştürücü 3MF/OBJ → STL",
            "Konverterare 3MF/OBJ → STL"),
        ["St_Favoritos"] = A(
            "⭐ {0} favorito(s)",
            "⭐ {0} favorite(s)",
            "⭐ {0} favori(s)",
            "⭐ {0} 个收藏",
            "⭐ お気に入り {0} 件",
            "⭐ {0} favori",
            "⭐ {0} favorit(er)"),
        ["Ctx_CambiarIcono"] = A(
            "Cambiar ícono…",
            "Change icon…",
            "Changer l'icône…",
            "更改图标…",
            "アイコンを変更…",
            "Simgeyi değiştir…",
            "Ändra ikon…"),
        ["Emoji_Titulo"] = A(
            "Elegí el ícono de la carpeta",
            "Choose the folder icon",
            "Choisir l'icône du dossier",
            "选择文件夹图标",
            "フォルダーのアイコンを選択",
            "Klasör simgesini seç",
            "Välj mappikon"),
        ["Emoji_Elegir"] = A(
            "Tocá un emoji para usarlo como ícono de esta carpeta:",
            "Tap an emoji to use it as this folder's icon:",
            "Touchez un emoji pour l'utiliser comme icône de ce dossier :",
            "点击一个表情符号作为此文件夹的图标：",
            "この絵文字をフォルダーのアイコンに使うにはタップ：",
            "Bu klasörün simgesi olarak kullanmak için bir emojiye dokun:",
            "Tryck på en emoji för att använda den som mappens ikon:"),
        ["Emoji_Personalizado"] = A(
            "O escribí/pegá tu propio emoji:",
            "Or type/paste your own emoji:",
            "Ou saisissez/collez votre propre emoji :",
            "或输入/粘贴你自己的表情符号：",
            "または自分の絵文字を入力/貼り付け：",
            "Veya kendi emojini yaz/yapıştır:",
            "Eller skriv/klistra in din egen emoji:"),
        ["Emoji_Usar"] = A("Usar", "Use", "Utiliser", "使用", "使用", "Kullan", "Använd"),
        ["Emoji_Quitar"] = A(
            "Quitar (ícono por defecto)",
            "Remove (default icon)",
            "Retirer (icône par défaut)",
            "移除（默认图标）",
            "削除（既定のアイコン）",
            "Kaldır (varsayılan simge)",
            "Ta bort (standardikon)"),
        ["Conv_ElegirEntrada"] = A(
            "Elegí el modelo a convertir (3MF u OBJ)",
            "Choose the model to convert (3MF or OBJ)",
            "Choisir le modèle à convertir (3MF ou OBJ)",
            "选择要转换的模型（3MF 或 OBJ）",
            "変換するモデルを選択（3MFまたはOBJ）",
            "Dönüştürülecek modeli seç (3MF veya OBJ)",
            "Välj modell att konvertera (3MF eller OBJ)"),
        ["Conv_FiltroEntrada"] = A(
            "Modelos (*.3mf;*.obj)|*.3mf;*.obj|Todos (*.*)|*.*",
            "Models (*.3mf;*.obj)|*.3mf;*.obj|All (*.*)|*.*",
            "Modèles (*.3mf;*.obj)|*.3mf;*.obj|Tous (*.*)|*.*",
            "模型 (*.3mf;*.obj)|*.3mf;*.obj|所有 (*.*)|*.*",
            "モデル (*.3mf;*.obj)|*.3mf;*.obj|すべて (*.*)|*.*",
            "Modeller (*.3mf;*.obj)|*.3mf;*.obj|Tümü (*.*)|*.*",
            "Modeller (*.3mf;*.obj)|*.3mf;*.obj|Alla (*.*)|*.*"),
        ["Conv_GuardarComo"] = A(
            "Guardar STL como…",
            "Save STL as…",
            "Enregistrer le STL sous…",
            "将 STL 另存为…",
            "STLを名前を付けて保存…",
            "STL'yi farklı kaydet…",
            "Spara STL som…"),
        ["Conv_NoSoportado"] = A(
            "Ese formato no se puede convertir a STL.",
            "That format can't be converted to STL.",
            "Ce format ne peut pas être converti en STL.",
            "该格式无法转换为 STL。",
            "その形式はSTLに変換できません。",
            "Bu biçim STL'ye dönüştürülemez.",
            "Det formatet kan inte konverteras till STL."),
        ["Conv_Convirtiendo"] = A(
            "Convirtiendo {0}…",
            "Converting {0}…",
            "Conversion de {0}…",
            "正在转换 {0}…",
            "{0} を変換中…",
            "{0} dönüştürülüyor…",
            "Konverterar {0}…"),
        ["Conv_Hecho"] = A(
            "Convertido: {0}",
            "Converted: {0}",
            "Converti : {0}",
            "已转换：{0}",
            "変換完了：{0}",
            "Dönüştürüldü: {0}",
            "Konverterad: {0}"),
        ["Conv_OkAbrir"] = A(
            "✅ STL generado:\n{0}\n\n{1} triángulos.\n\n¿Abrir la carpeta que lo contiene?",
            "✅ STL created:\n{0}\n\n{1} triangles.\n\nOpen the containing folder?",
            "✅ STL généré :\n{0}\n\n{1} triangles.\n\nOuvrir le dossier contenant ?",
            "✅ 已生成 STL：\n{0}\n\n{1} 个三角面。\n\n打开所在文件夹？",
            "✅ STLを生成：\n{0}\n\n三角形 {1} 個。\n\n格納フォルダーを開きますか？",
            "✅ STL oluşturuldu:\n{0}\n\n{1} üçgen.\n\nİçeren klasörü aç?",
            "✅ STL skapad:\n{0}\n\n{1} trianglar.\n\nÖppna mappen?"),
        ["Conv_Error"] = A(
            "No se pudo convertir.",
            "Conversion failed.",
            "Échec de la conversion.",
            "转换失败。",
            "変換できませんでした。",
            "Dönüştürme başarısız.",
            "Konvertering misslyckades."),
        ["Conv_ErrorMsg"] = A(
            "No pude convertir el modelo:\n{0}",
            "Could not convert the model:\n{0}",
            "Impossible de convertir le modèle :\n{0}",
            "无法转换模型：\n{0}",
            "モデルを変換できませんでした：\n{0}",
            "Model dönüştürülemedi:\n{0}",
            "Kunde inte konvertera modellen:\n{0}"),

        // -------- Comprar PRO directo --------
        ["Lic_ComprarPro"] = A(
            "Comprar PRO:",
            "Buy PRO:",
            "Acheter PRO :",
            "购买 PRO：",
            "PROを購入：",
            "PRO satın al:",
            "Köp PRO:"),
        ["Pro_ComprarDirecto"] = A(
            "Comprá tu licencia Pro directo:",
            "Buy your Pro license directly:",
            "Achetez votre licence Pro directement :",
            "直接购买你的 Pro 许可：",
            "Proライセンスを直接購入：",
            "Pro lisansını doğrudan satın al:",
            "Köp din Pro-licens direkt:"),
        ["Pro_PrecioMP"] = A(
            "ARS $35.000",
            "ARS $35,000",
            "ARS $35.000",
            "ARS $35.000",
            "ARS $35,000",
            "ARS $35.000",
            "ARS 35 000"),
        ["Pro_PrecioPP"] = A("USD 23", "USD 23", "USD 23", "USD 23", "USD 23", "USD 23", "USD 23"),
        ["Tip_ComprarMP"] = A(
            "Comprar con Mercado Pago (ARS $35.000)",
            "Buy with Mercado Pago (ARS $35,000)",
            "Acheter avec Mercado Pago (ARS $35.000)",
            "使用 Mercado Pago 购买（ARS $35.000）",
            "Mercado Pagoで購入（ARS $35,000）",
            "Mercado Pago ile satın al (ARS $35.000)",
            "Köp med Mercado Pago (ARS 35 000)"),
        ["Tip_ComprarPP"] = A(
            "Comprar con PayPal (USD 23)",
            "Buy with PayPal (USD 23)",
            "Acheter avec PayPal (USD 23)",
            "使用 PayPal 购买（USD 23）",
            "PayPalで購入（USD 23）",
            "PayPal ile satın al (USD 23)",
            "Köp med PayPal (USD 23)"),

        // -------- Confirmación antes de borrar --------
        ["Del_Titulo"] = A(
            "🗑  ¿Qué querés borrar?",
            "🗑  What do you want to delete?",
            "🗑  Que voulez-vous supprimer ?",
            "🗑  你想删除什么？",
            "🗑  何を削除しますか？",
            "🗑  Neyi silmek istiyorsun?",
            "🗑  Vad vill du ta bort?"),
        ["Del_SoloTitulo"] = A(
            "Solo la miniatura",
            "Only the thumbnail",
            "Uniquement la miniature",
            "仅缩略图",
            "サムネイルのみ",
            "Yalnızca küçük resim",
            "Endast miniatyren"),
        ["Del_SoloSub"] = A(
            "Borra la vista previa cacheada y la vuelve a generar. No toca el archivo.",
            "Deletes the cached preview and regenerates it. Doesn't touch the file.",
            "Supprime l'aperçu en cache et le régénère. Ne touche pas au fichier.",
            "删除缓存预览并重新生成。不影响文件。",
            "キャッシュされたプレビューを削除して再生成。ファイルには触れません。",
            "Önbelleğe alınmış önizlemeyi silip yeniden oluşturur. Dosyaya dokunmaz.",
            "Tar bort cachad förhandsvisning och skapar om den. Rör inte filen."),
        ["Del_AmbosTitulo"] = A(
            "Miniatura + archivo real (.stl/.3mf)",
            "Thumbnail + actual file (.stl/.3mf)",
            "Miniature + fichier réel (.stl/.3mf)",
            "缩略图 + 实际文件（.stl/.3mf）",
            "サムネイル + 実ファイル(.stl/.3mf)",
            "Küçük resim + gerçek dosya (.stl/.3mf)",
            "Miniatyr + verklig fil (.stl/.3mf)"),
        ["Del_AmbosSub"] = A(
            "Elimina el archivo .stl o .3mf del disco (va a la Papelera de reciclaje) y lo quita de la grilla.",
            "Deletes the .stl or .3mf file from disk (goes to Recycle Bin) and removes it from the grid.",
            "Supprime le fichier .stl ou .3mf du disque (va à la Corbeille) et le retire de la grille.",
            "从磁盘删除 .stl 或 .3mf 文件（移到回收站）并从网格移除。",
            ".stlまたは.3mfファイルをディスクから削除（ごみ箱へ）し一覧から削除。",
            ".stl veya .3mf dosyasını diskten siler (Geri Dönüşüm Kutusu'na) ve ızgaradan kaldırır.",
            "Tar bort .stl- eller .3mf-filen från disken (till papperskorgen) och från rutnätet."),
        ["Del_Cancelar"] = A("Cancelar", "Cancel", "Annuler", "取消", "キャンセル", "İptal", "Avbryt"),

        // -------- Ayuda y Acerca de --------
        ["Ayuda_Titulo"] = A("Ayuda — Cómo funciona", "Help — How it works", "Aide — Comment ça marche", "帮助 — 使用方法", "ヘルプ — 使い方", "Yardım — Nasıl çalışır", "Hjälp — Så fungerar det"),
        ["Ayuda_Sub"] = A(
            "Guía rápida de Total STL + 3MF Viewer",
            "Quick guide to Total STL + 3MF Viewer",
            "Guide rapide de Total STL + 3MF Viewer",
            "Total STL + 3MF Viewer 快速指南",
            "Total STL + 3MF Viewer クイックガイド",
            "Total STL + 3MF Viewer hızlı kılavuz",
            "Snabbguide till Total STL + 3MF Viewer"),
        ["Ayuda_1t"] = A(
            "1 · Elegí una carpeta",
            "1 · Choose a folder",
            "1 · Choisissez un dossier",
            "1 · 选择文件夹",
            "1 · フォルダを選択",
            "1 · Bir klasör seçin",
            "1 · Välj en mapp"),
        ["Ayuda_1b"] = A(
            "Tocá «📁 Elegir carpeta» y seleccioná la carpeta donde tenés tus STL y 3MF. La app busca automáticamente en todas las subcarpetas, así que no importa cómo estén organizados.",
            "Click \"📁 Choose folder\" and pick the folder with your STL and 3MF files. The app automatically searches all subfolders, so it doesn't matter how they're organized.",
            "Cliquez sur « 📁 Choisir un dossier » et sélectionnez le dossier de vos STL et 3MF. L'app cherche automatiquement dans tous les sous-dossiers.",
            "点击“📁 选择文件夹”并选择包含 STL 和 3MF 的文件夹。应用会自动搜索所有子文件夹。",
            "「📁 フォルダを選択」を押してSTL・3MFのあるフォルダを選びます。サブフォルダも自動で検索します。",
            "\"📁 Klasör seç\"e tıklayıp STL ve 3MF dosyalarınızın klasörünü seçin. Uygulama tüm alt klasörleri otomatik arar.",
            "Klicka på \"📁 Välj mapp\" och välj mappen med dina STL- och 3MF-filer. Appen söker automatiskt i alla undermappar."),
        ["Ayuda_2t"] = A(
            "2 · Mirá las vistas previas",
            "2 · Look at the previews",
            "2 · Regardez les aperçus",
            "2 · 查看预览",
            "2 · プレビューを見る",
            "2 · Önizlemelere bakın",
            "2 · Titta på förhandsvisningarna"),
        ["Ayuda_2b"] = A(
            "Cada archivo aparece con una miniatura 3D real. La primera vez se generan (tarda un poco según la cantidad); después quedan guardadas en caché y abren al instante.",
            "Each file appears with a real 3D thumbnail. The first time they're generated (takes a bit depending on quantity); afterwards they're cached and open instantly.",
            "Chaque fichier a une miniature 3D réelle. Générées la première fois (selon la quantité), puis mises en cache et instantanées.",
            "每个文件都有真实的 3D 缩略图。首次生成需要一些时间，之后会缓存并立即打开。",
            "各ファイルは実際の3Dサムネイルで表示。初回は生成に少し時間がかかり、その後はキャッシュされ即座に開きます。",
            "Her dosya gerçek bir 3D küçük resimle görünür. İlk seferde oluşturulur (miktara göre biraz sürer), sonra önbelleğe alınır.",
            "Varje fil visas med en riktig 3D-miniatyr. Skapas första gången (tar en stund), cachas sedan och öppnas direkt."),
        ["Ayuda_3t"] = A(
            "3 · Abrir o Importar cada modelo",
            "3 · Open or Import each model",
            "3 · Ouvrir ou Importer chaque modèle",
            "3 · 打开或导入每个模型",
            "3 · 各モデルを開く/インポート",
            "3 · Her modeli aç veya içe aktar",
            "3 · Öppna eller importera varje modell"),
        ["Ayuda_3b"] = A(
            "Cada miniatura tiene dos botones:\n\n• «Abrir»: abre el archivo en tu programa de impresión 3D por defecto (por ejemplo Bambu Studio). Si estaba cerrado, lo inicia.\n\n• «Importar»: envía el modelo al programa que ya esté abierto para agregarlo a la escena actual.\n\nIMPORTANTE para que «Importar» agregue al plato actual (y no abra una ventana nueva): en Bambu Studio andá a Preferencias → General y activá la opción de «instancia única».",
            "Each thumbnail has two buttons:\n\n• \"Open\": opens the file in your default 3D printing program (e.g. Bambu Studio). If it was closed, it starts it.\n\n• \"Import\": sends the model to the already-open program to add it to the current scene.\n\nIMPORTANT so \"Import\" adds to the current plate (instead of a new window): in Bambu Studio go to Preferences → General and enable \"single instance\".",
            "Chaque miniature a deux boutons :\n\n• « Ouvrir » : ouvre le fichier dans votre logiciel d'impression 3D par défaut.\n\n• « Importer » : envoie le modèle au programme déjà ouvert.\n\nIMPORTANT pour que « Importer » ajoute au plateau actuel : dans Bambu Studio, Préférences → Général, activez « instance unique ».",
            "每个缩略图有两个按钮：\n\n•“打开”：在默认 3D 打印程序中打开文件。\n\n•“导入”：将模型发送到已打开的程序。\n\n重要：要让“导入”添加到当前打印板，请在 Bambu Studio 首选项→常规中启用“单实例”。",
            "各サムネイルに2つのボタン：\n\n•「開く」：既定の3Dプリントソフトでファイルを開きます。\n\n•「インポート」：起動中のソフトへモデルを送り現在のシーンに追加。\n\n重要：「インポート」で現在のプレートに追加するには、Bambu Studioの設定→一般で「単一インスタンス」を有効に。",
            "Her küçük resimde iki düğme var:\n\n• \"Aç\": dosyayı varsayılan 3D baskı programında açar.\n\n• \"İçe aktar\": modeli zaten açık programa gönderir.\n\nÖNEMLİ: \"İçe aktar\"ın mevcut tablaya eklemesi için Bambu Studio Tercihler → Genel'de \"tek örnek\"i etkinleştirin.",
            "Varje miniatyr har två knappar:\n\n• \"Öppna\": öppnar filen i ditt 3D-utskriftsprogram.\n\n• \"Importera\": skickar modellen till det redan öppna programmet.\n\nVIKTIGT för att \"Importera\" ska lägga till på aktuell platta: i Bambu Studio, Inställningar → Allmänt, aktivera \"enkel instans\"."),
        ["Ayuda_4t"] = A(
            "4 · Buscá y ajustá",
            "4 · Search and adjust",
            "4 · Rechercher et ajuster",
            "4 · 搜索和调整",
            "4 · 検索と調整",
            "4 · Ara ve ayarla",
            "4 · Sök och justera"),
        ["Ayuda_4b"] = A(
            "Usá el buscador (🔍) para filtrar por nombre o subcarpeta, y el deslizador (🔎) para agrandar o achicar las miniaturas. «↻ Actualizar» vuelve a escanear la carpeta.",
            "Use the search (🔍) to filter by name or subfolder, and the slider (🔎) to enlarge or shrink the thumbnails. \"↻ Refresh\" re-scans the folder.",
            "Utilisez la recherche (🔍) pour filtrer, et le curseur (🔎) pour agrandir les miniatures. « ↻ Actualiser » relance l'analyse.",
            "用搜索（🔍）按名称或子文件夹过滤，用滑块（🔎）放大或缩小缩略图。“↻ 刷新”重新扫描文件夹。",
            "検索(🔍)で名前やサブフォルダを絞り込み、スライダー(🔎)でサムネイルの大きさを調整。「↻ 更新」で再スキャン。",
            "Ada veya alt klasöre göre filtrelemek için arama (🔍), küçük resimleri büyütmek için kaydırıcı (🔎). \"↻ Yenile\" klasörü yeniden tarar.",
            "Använd sökning (🔍) för att filtrera, och reglaget (🔎) för att förstora miniatyrerna. \"↻ Uppdatera\" söker igenom mappen igen."),
        ["Ayuda_5t"] = A(
            "5 · Click derecho = más opciones",
            "5 · Right-click = more options",
            "5 · Clic droit = plus d'options",
            "5 · 右键 = 更多选项",
            "5 · 右クリック = その他の操作",
            "5 · Sağ tık = daha fazla seçenek",
            "5 · Högerklick = fler alternativ"),
        ["Ayuda_5b"] = A(
            "Click derecho sobre una tarjeta para «Abrir carpeta contenedora» o «Copiar ruta».",
            "Right-click a card for \"Open containing folder\" or \"Copy path\".",
            "Clic droit sur une carte pour « Ouvrir le dossier contenant » ou « Copier le chemin ».",
            "右键点击卡片可“打开所在文件夹”或“复制路径”。",
            "カードを右クリックで「含まれるフォルダを開く」「パスをコピー」。",
            "Bir kartta sağ tık: \"İçeren klasörü aç\" veya \"Yolu kopyala\".",
            "Högerklicka på ett kort för \"Öppna innehållande mapp\" eller \"Kopiera sökväg\"."),
        ["Ayuda_6t"] = A(
            "🔧 ¿Se abre un slicer nuevo cada vez?",
            "🔧 A new slicer opens every time?",
            "🔧 Un nouveau slicer s'ouvre à chaque fois ?",
            "🔧 每次都打开新的切片软件？",
            "🔧 毎回新しいスライサーが開く？",
            "🔧 Her seferinde yeni bir dilimleyici mi açılıyor?",
            "🔧 Öppnas en ny slicer varje gång?"),
        ["Ayuda_6b"] = A(
            "Si al «Abrir» o «Importar» se abre una ventana NUEVA del slicer en vez de cargar el modelo en la que ya tenías abierta:\n\n1) En tu slicer (Bambu Studio / OrcaSlicer) andá a Preferencias → General y activá «Mantener instancia única» («single instance»).\n\n2) Ejecutá esta app de forma normal, no «como administrador»: si la app y el slicer corren con permisos distintos, el slicer abre una copia nueva.",
            "If \"Open\" or \"Import\" opens a NEW slicer window instead of loading the model into the one already open:\n\n1) In your slicer (Bambu Studio / OrcaSlicer) go to Preferences → General and enable \"keep single instance\".\n\n2) Run this app normally, not \"as administrator\": if the app and the slicer run with different privileges, the slicer opens a new copy.",
            "Si « Ouvrir » ou « Importer » ouvre une NOUVELLE fenêtre du slicer au lieu de charger le modèle dans celle déjà ouverte :\n\n1) Dans votre slicer (Bambu Studio / OrcaSlicer), Préférences → Général, activez « instance unique ».\n\n2) Lancez cette app normalement, pas « en tant qu'administrateur » : des privilèges différents ouvrent une nouvelle copie.",
            "如果“打开”或“导入”时打开的是新的切片软件窗口，而不是加载到已打开的窗口：\n\n1) 在切片软件（Bambu Studio / OrcaSlicer）中进入 首选项→常规，启用“单实例”。\n\n2) 以普通方式运行本应用，不要“以管理员身份”运行：权限不同会导致打开新副本。",
            "「開く」や「インポート」で、既に開いているウィンドウではなく新しいスライサーが開く場合：\n\n1) スライサー（Bambu Studio / OrcaSlicer）の 設定→一般 で「単一インスタンス」を有効にします。\n\n2) 本アプリは通常起動してください（「管理者として実行」しない）。権限が異なると新しいコピーが開きます。",
            "\"Aç\" veya \"İçe aktar\" zaten açık pencereye yüklemek yerine YENİ bir dilimleyici penceresi açıyorsa:\n\n1) Dilimleyicinizde (Bambu Studio / OrcaSlicer) Tercihler → Genel'de \"tek örnek\"i etkinleştirin.\n\n2) Bu uygulamayı normal çalıştırın, \"yönetici olarak\" değil: farklı yetkiler yeni bir kopya açar.",
            "Om \"Öppna\" eller \"Importera\" öppnar ett NYTT slicer-fönster istället för att ladda modellen i det redan öppna:\n\n1) I din slicer (Bambu Studio / OrcaSlicer), gå till Inställningar → Allmänt och aktivera \"enkel instans\".\n\n2) Kör appen normalt, inte \"som administratör\": olika behörigheter öppnar en ny kopia."),
        ["Ayuda_7t"] = A(
            "⌨\uFE0F Importar a la sesión ya abierta (avanzado)",
            "⌨\uFE0F Import into the already-open session (advanced)",
            "⌨\uFE0F Importer dans la session déjà ouverte (avancé)",
            "⌨\uFE0F 导入到已打开的会话（高级）",
            "⌨\uFE0F 開いているセッションにインポート（上級）",
            "⌨\uFE0F Zaten açık oturuma içe aktar (gelişmiş)",
            "⌨\uFE0F Importera till redan öppen session (avancerat)"),
        ["Ayuda_7b"] = A(
            "«Importar» AGREGA el modelo a la sesión que ya tenés abierta en tu slicer (Bambu, Orca, Prusa…), enviándole Ctrl+I. Funciona en Windows 10 y 11 y viene ACTIVADO. Si preferís que «Importar» solo abra el modelo con tu app asociada (sin enviar teclas), desactivá esta opción.",
            "\"Import\" ADDS the model to the session you already have open in your slicer (Bambu, Orca, Prusa…) by sending Ctrl+I. It works on Windows 10 and 11 and is ENABLED by default. If you prefer \"Import\" to just open the model with your associated app (without sending keystrokes), turn this off.",
            "« Importer » AJOUTE le modèle à la session déjà ouverte dans votre slicer (Bambu, Orca, Prusa…) en envoyant Ctrl+I. Fonctionne sous Windows 10 et 11 et est ACTIVÉ par défaut. Si vous préférez que « Importer » ouvre simplement le modèle avec votre application associée (sans frappes), désactivez cette option.",
            "“导入”通过发送 Ctrl+I 将模型添加到你切片软件（Bambu、Orca、Prusa…）中已打开的会话。适用于 Windows 10 和 11，默认启用。若希望“导入”仅用关联应用打开模型（不发送按键），请关闭此项。",
            "「インポート」は Ctrl+I を送信して、スライサー（Bambu、Orca、Prusa…）で開いているセッションにモデルを追加します。Windows 10・11 で動作し、既定で有効です。関連アプリで開くだけにしたい場合（キー送信なし）は、このオプションをオフにしてください。",
            "\"İçe aktar\", Ctrl+I göndererek modeli dilimleyicinizde (Bambu, Orca, Prusa…) zaten açık olan oturuma EKLER. Windows 10 ve 11'de çalışır ve varsayılan olarak AÇIKTIR. \"İçe aktar\"ın modeli yalnızca ilişkili uygulamayla açmasını istiyorsanız (tuş göndermeden) bu seçeneği kapatın.",
            "\"Importera\" LÄGGER TILL modellen i sessionen du redan har öppen i din slicer (Bambu, Orca, Prusa…) genom att skicka Ctrl+I. Fungerar i Windows 10 och 11 och är PÅ som standard. Om du föredrar att \"Importera\" bara öppnar modellen med din associerade app (utan tangenttryck), stäng av detta."),
        ["Ayuda_ImportChk"] = A(
            "Activar «Importar por teclas» (Ctrl+I al slicer abierto)",
            "Enable \"Import via keystrokes\" (Ctrl+I to the open slicer)",
            "Activer « Importer par touches » (Ctrl+I vers le slicer ouvert)",
            "启用“按键导入”（向打开的切片软件发送 Ctrl+I）",
            "「キー入力でインポート」を有効化（開いているスライサーに Ctrl+I）",
            "\"Tuşlarla içe aktar\"ı etkinleştir (açık dilimleyiciye Ctrl+I)",
            "Aktivera \"Importera via tangenter\" (Ctrl+I till öppen slicer)"),
        ["Ayuda_Entendido"] = A("Entendido", "Got it", "Compris", "知道了", "OK", "Anladım", "Uppfattat"),

        // -------- Acerca de --------
        ["Acerca_Titulo"] = A("Acerca de", "About", "À propos", "关于", "情報", "Hakkında", "Om"),
        ["Acerca_Desc"] = A(
            "Visor de archivos STL y 3MF para impresión 3D. Explorá tus modelos en una grilla de vistas previas y abrilos con un click en tu app de impresión (Bambu Studio, etc.).",
            "STL and 3MF file viewer for 3D printing. Browse your models in a grid of previews and open them with one click in your printing app (Bambu Studio, etc.).",
            "Visionneuse de fichiers STL et 3MF pour l'impression 3D. Parcourez vos modèles dans une grille d'aperçus et ouvrez-les en un clic.",
            "用于 3D 打印的 STL 和 3MF 文件查看器。在预览网格中浏览模型，一键在打印软件中打开。",
            "3Dプリント用のSTL・3MFファイルビューア。プレビュー一覧でモデルを閲覧し、ワンクリックで印刷ソフトで開けます。",
            "3D baskı için STL ve 3MF dosya görüntüleyici. Modellerinizi önizleme ızgarasında görüntüleyin ve tek tıkla açın.",
            "STL- och 3MF-filvisare för 3D-utskrift. Bläddra bland dina modeller i ett rutnät och öppna dem med ett klick."),
        ["Acerca_IdeaDesarrollo"] = A(
            "Idea y desarrollo de ",
            "Concept and development by ",
            "Idée et développement par ",
            "创意与开发：",
            "企画・開発：",
            "Fikir ve geliştirme: ",
            "Idé och utveckling av "),
        ["Acerca_Whatsapp"] = A(
            "💬  WhatsApp",
            "💬  WhatsApp",
            "💬  WhatsApp",
            "💬  WhatsApp",
            "💬  WhatsApp",
            "💬  WhatsApp",
            "💬  WhatsApp"),
        ["Acerca_Cerrar"] = A("Cerrar", "Close", "Fermer", "关闭", "閉じる", "Kapat", "Stäng"),

        // -------- Strings de diálogos del código --------
        ["Acerca_Version"] = A(
            "Versión {0}",
            "Version {0}",
            "Version {0}",
            "版本 {0}",
            "バージョン {0}",
            "Sürüm {0}",
            "Version {0}"),
        ["Launcher_NoEnlace"] = A(
            "No pude abrir el enlace:\n{0}",
            "Could not open the link:\n{0}",
            "Impossible d'ouvrir le lien :\n{0}",
            "无法打开链接：\n{0}",
            "リンクを開けませんでした:\n{0}",
            "Bağlantı açılamadı:\n{0}",
            "Kunde inte öppna länken:\n{0}"),
        ["Launcher_NoCorreo"] = A(
            "No pude abrir el correo:\n{0}",
            "Could not open the mail app:\n{0}",
            "Impossible d'ouvrir la messagerie :\n{0}",
            "无法打开邮件：\n{0}",
            "メールを開けませんでした:\n{0}",
            "E-posta açılamadı:\n{0}",
            "Kunde inte öppna e-post:\n{0}"),
        ["Folder_Subtitulo"] = A(
            "· {0} modelos · {1}",
            "· {0} models · {1}",
            "· {0} modèles · {1}",
            "· {0} 个模型 · {1}",
            "· {0} 個のモデル · {1}",
            "· {0} model · {1}",
            "· {0} modeller · {1}"),
        ["Folder_Papelera"] = A(
            "{0} enviado a la Papelera ✅",
            "{0} sent to Recycle Bin ✅",
            "{0} envoyé à la Corbeille ✅",
            "{0} 已移到回收站 ✅",
            "{0} をごみ箱へ ✅",
            "{0} Geri Dönüşüm Kutusu'na ✅",
            "{0} till papperskorgen ✅"),
        ["Folder_StatusHelp"] = A(
            "Esc o ✕ para cerrar · clic en 🔍 para ver grande · 🗑 para borrar",
            "Esc or ✕ to close · click 🔍 to view large · 🗑 to delete",
            "Échap ou ✕ pour fermer · 🔍 pour agrandir · 🗑 pour supprimer",
            "Esc 或 ✕ 关闭 · 点击 🔍 放大 · 🗑 删除",
            "Esc・✕で閉じる · 🔍で拡大 · 🗑で削除",
            "Kapatmak için Esc/✕ · büyütmek için 🔍 · silmek için 🗑",
            "Esc eller ✕ för att stänga · 🔍 för större · 🗑 för att ta bort"),
        ["Folder_ItemBorrado"] = A(
            "{0} enviado a la Papelera y quitado de la lista ✅",
            "{0} sent to Recycle Bin and removed from the list ✅",
            "{0} envoyé à la Corbeille et retiré de la liste ✅",
            "{0} 已移到回收站并从列表移除 ✅",
            "{0} をごみ箱に移動し一覧から削除 ✅",
            "{0} Geri Dönüşüm Kutusu'na gönderildi ve listeden kaldırıldı ✅",
            "{0} till papperskorgen och borttagen ✅"),
        ["Act_NoExiste"] = A(
            "El archivo ya no existe:\n{0}",
            "The file no longer exists:\n{0}",
            "Le fichier n'existe plus :\n{0}",
            "文件已不存在：\n{0}",
            "ファイルが存在しません:\n{0}",
            "Dosya artık yok:\n{0}",
            "Filen finns inte längre:\n{0}"),
        ["Act_SoloFormatos"] = A(
            "Por seguridad solo se abren archivos .stl y .3mf.",
            "For security, only .stl and .3mf files are opened.",
            "Pour des raisons de sécurité, seuls les fichiers .stl et .3mf sont ouverts.",
            "出于安全考虑，仅打开 .stl 和 .3mf 文件。",
            "安全のため、.stlと.3mfファイルのみ開きます。",
            "Güvenlik için yalnızca .stl ve .3mf dosyaları açılır.",
            "Av säkerhetsskäl öppnas endast .stl- och .3mf-filer."),
        ["Act_NoAbrir"] = A(
            "No pude abrir el archivo. ¿Tenés una app asociada a los .stl (ej: Bambu Studio)?\n\n{0}",
            "Could not open the file. Do you have an app associated with .stl (e.g. Bambu Studio)?\n\n{0}",
            "Impossible d'ouvrir le fichier. Avez-vous une app associée aux .stl (ex. Bambu Studio) ?\n\n{0}",
            "无法打开文件。你有关联 .stl 的程序吗（如 Bambu Studio）？\n\n{0}",
            "ファイルを開けませんでした。.stlに関連付けたアプリ（例: Bambu Studio）はありますか？\n\n{0}",
            "Dosya açılamadı. .stl ile ilişkili bir uygulamanız var mı (ör. Bambu Studio)?\n\n{0}",
            "Kunde inte öppna filen. Har du ett program kopplat till .stl (t.ex. Bambu Studio)?\n\n{0}"),
        ["Act_NoPreparar"] = A(
            "No pude preparar el archivo para abrir.",
            "Could not prepare the file to open.",
            "Impossible de préparer le fichier à ouvrir.",
            "无法准备要打开的文件。",
            "開くためのファイルを準備できませんでした。",
            "Dosya açmaya hazırlanamadı.",
            "Kunde inte förbereda filen för öppning."),
        ["Act_NoPrepararImp"] = A(
            "No pude preparar el archivo para importar.",
            "Could not prepare the file to import.",
            "Impossible de préparer le fichier à importer.",
            "无法准备要导入的文件。",
            "インポート用のファイルを準備できませんでした。",
            "Dosya içe aktarmaya hazırlanamadı.",
            "Kunde inte förbereda filen för import."),
        ["Act_NoAbrirSimple"] = A(
            "No pude abrir el archivo:\n{0}",
            "Could not open the file:\n{0}",
            "Impossible d'ouvrir le fichier :\n{0}",
            "无法打开文件：\n{0}",
            "ファイルを開けませんでした:\n{0}",
            "Dosya açılamadı:\n{0}",
            "Kunde inte öppna filen:\n{0}"),
        ["Act_NoImportar"] = A(
            "No pude importar automáticamente.\n\n{0}\n\nProbá con «Abrir», o arrastrá el archivo a tu slicer.",
            "Could not import automatically.\n\n{0}\n\nTry \"Open\", or drag the file into your slicer.",
            "Import automatique impossible.\n\n{0}\n\nEssayez « Ouvrir » ou glissez le fichier dans votre slicer.",
            "无法自动导入。\n\n{0}\n\n请尝试“打开”，或将文件拖入切片软件。",
            "自動インポートできませんでした。\n\n{0}\n\n「開く」を試すか、スライサーにドラッグしてください。",
            "Otomatik içe aktarılamadı.\n\n{0}\n\n\"Aç\"ı deneyin veya dosyayı dilimleyiciye sürükleyin.",
            "Kunde inte importera automatiskt.\n\n{0}\n\nProva \"Öppna\" eller dra filen till din slicer."),
        ["Act_Abriendo"] = A(
            "Abriendo {0} en tu app de impresión 3D…",
            "Opening {0} in your 3D printing app…",
            "Ouverture de {0} dans votre app d'impression 3D…",
            "正在你的3D打印程序中打开 {0}…",
            "{0} を3Dプリントアプリで開いています…",
            "{0} 3D baskı uygulamanızda açılıyor…",
            "Öppnar {0} i din 3D-utskriftsapp…"),
        ["Act_Extraido"] = A(
            "Extraje {0} del .zip y lo estoy abriendo…",
            "Extracted {0} from the .zip and opening it…",
            "{0} extrait du .zip, ouverture…",
            "已从 .zip 提取 {0} 并正在打开…",
            ".zipから {0} を取り出して開いています…",
            "{0} .zip'ten çıkarıldı ve açılıyor…",
            "Extraherade {0} från .zip och öppnar…"),
        ["Act_SinSlicer"] = A(
            "No detecté un slicer abierto; abriendo {0}…",
            "No open slicer detected; opening {0}…",
            "Aucun slicer ouvert détecté ; ouverture de {0}…",
            "未检测到打开的切片软件；正在打开 {0}…",
            "起動中のスライサーが見つかりません。{0} を開いています…",
            "Açık dilimleyici algılanmadı; {0} açılıyor…",
            "Ingen öppen slicer hittades; öppnar {0}…"),
        ["Act_Importando"] = A(
            "Importando {0} a {1}…",
            "Importing {0} into {1}…",
            "Importation de {0} dans {1}…",
            "正在将 {0} 导入 {1}…",
            "{0} を {1} にインポート中…",
            "{0}, {1} içine aktarılıyor…",
            "Importerar {0} till {1}…"),

        // -------- Catálogo PDF --------
        ["Pdf_Subtitle"] = A(
            "GarnoLin · Catálogo de modelos STL y 3MF · agrupado por carpeta · tocá una miniatura para abrir el archivo",
            "GarnoLin · STL and 3MF model catalog · grouped by folder · tap a thumbnail to open the file",
            "GarnoLin · Catalogue de modèles STL et 3MF · groupé par dossier · touchez une miniature pour ouvrir",
            "GarnoLin · STL 和 3MF 模型目录 · 按文件夹分组 · 点击缩略图打开文件",
            "GarnoLin · STL・3MFモデルカタログ · フォルダ別 · サムネイルをタップで開く",
            "GarnoLin · STL ve 3MF model kataloğu · klasöre göre gruplu · açmak için küçük resme dokunun",
            "GarnoLin · STL- och 3MF-modellkatalog · grupperad per mapp · tryck på en miniatyr för att öppna"),

        // -------- Sitio web exportado --------
        ["Web_Title"] = A(
            "Total STL + 3MF Viewer — Catálogo",
            "Total STL + 3MF Viewer — Catalog",
            "Total STL + 3MF Viewer — Catalogue",
            "Total STL + 3MF Viewer — 目录",
            "Total STL + 3MF Viewer — カタログ",
            "Total STL + 3MF Viewer — Katalog",
            "Total STL + 3MF Viewer — Katalog"),
        ["Web_Subtitle"] = A(
            "GarnoLin · catálogo de modelos STL y 3MF",
            "GarnoLin · STL and 3MF model catalog",
            "GarnoLin · catalogue de modèles STL et 3MF",
            "GarnoLin · STL 和 3MF 模型目录",
            "GarnoLin · STL・3MFモデルカタログ",
            "GarnoLin · STL ve 3MF model kataloğu",
            "GarnoLin · STL- och 3MF-modellkatalog"),
        ["Web_Buscar"] = A(
            "🔍 Buscar por nombre o carpeta…",
            "🔍 Search by name or folder…",
            "🔍 Rechercher par nom ou dossier…",
            "🔍 按名称或文件夹搜索…",
            "🔍 名前やフォルダで検索…",
            "🔍 Ada veya klasöre göre ara…",
            "🔍 Sök efter namn eller mapp…"),
        ["Web_ComoTitulo"] = A(
            "¿Cómo usar este catálogo?",
            "How to use this catalog?",
            "Comment utiliser ce catalogue ?",
            "如何使用此目录？",
            "このカタログの使い方",
            "Bu katalog nasıl kullanılır?",
            "Hur använder man katalogen?"),
        ["Web_ComoTexto"] = A(
            "Usá el buscador para filtrar por nombre de archivo o carpeta. Las carpetas con varios modelos se muestran como una sola tarjeta 📁; tocala para ver todos sus modelos. Tocá 💬 Consultar en un modelo para escribirnos por WhatsApp, o 🛒 Comprar insumos para ver filamentos y accesorios en GarnoLin.",
            "Use the search to filter by file or folder name. Folders with several models are shown as a single 📁 card; tap it to see all its models. Tap 💬 Contact on a model to message us on WhatsApp, or 🛒 Buy supplies to see filaments and accessories at GarnoLin.",
            "Utilisez la recherche pour filtrer par nom de fichier ou dossier. Les dossiers avec plusieurs modèles apparaissent comme une seule carte 📁 ; touchez-la pour voir tous les modèles. Touchez 💬 Contact sur un modèle pour nous écrire sur WhatsApp, ou 🛒 Acheter des fournitures.",
            "使用搜索按文件或文件夹名称过滤。包含多个模型的文件夹显示为单个 📁 卡片；点击查看所有模型。在模型上点击 💬 联系 通过 WhatsApp 联系我们，或点击 🛒 购买耗材。",
            "検索でファイル名やフォルダ名で絞り込み。複数モデルのフォルダは1枚の📁カードで表示。タップで全モデルを表示。モデルの💬お問い合わせでWhatsApp連絡、🛒消耗品を購入でフィラメント等を確認。",
            "Dosya veya klasör adına göre filtrelemek için aramayı kullanın. Birden çok modelli klasörler tek bir 📁 kart olarak gösterilir; tüm modelleri görmek için dokunun. Bir modelde 💬 İletişim ile WhatsApp'tan yazın veya 🛒 Malzeme satın alın.",
            "Använd sökningen för att filtrera efter fil- eller mappnamn. Mappar med flera modeller visas som ett 📁-kort; tryck för att se alla modeller. Tryck 💬 Kontakt på en modell för att skriva på WhatsApp, eller 🛒 Köp material."),
        ["Web_Vacio"] = A(
            "No se encontraron modelos con ese texto.",
            "No models found with that text.",
            "Aucun modèle trouvé avec ce texte.",
            "未找到匹配该文本的模型。",
            "その語に一致するモデルがありません。",
            "Bu metinle model bulunamadı.",
            "Inga modeller hittades med den texten."),
        ["Web_Consultar"] = A(
            "💬 Consultar",
            "💬 Contact",
            "💬 Contact",
            "💬 联系",
            "💬 問い合わせ",
            "💬 İletişim",
            "💬 Kontakt"),
        ["Web_VerModelos"] = A(
            "👁 Ver {0} modelos",
            "👁 View {0} models",
            "👁 Voir {0} modèles",
            "👁 查看 {0} 个模型",
            "👁 {0} 個のモデルを見る",
            "👁 {0} modeli gör",
            "👁 Visa {0} modeller"),
        ["Web_ChipModelos"] = A(
            "📁 {0} modelos",
            "📁 {0} models",
            "📁 {0} modèles",
            "📁 {0} 个模型",
            "📁 {0} 個のモデル",
            "📁 {0} model",
            "📁 {0} modeller"),

        // -------- Conteos básicos --------
        ["Web_Modelos"] = A("modelos", "models", "modèles", "个模型", "個のモデル", "model", "modeller"),
        ["Cnt_Modelo"] = A("1 modelo", "1 model", "1 modèle", "1 个模型", "1 個のモデル", "1 model", "1 modell"),
        ["Cnt_Modelos"] = A("{0} modelos", "{0} models", "{0} modèles", "{0} 个模型", "{0} 個のモデル", "{0} model", "{0} modeller"),
        ["Cnt_Zips"] = A("{0} .zip", "{0} .zip", "{0} .zip", "{0} 个 .zip", "{0} 個の.zip", "{0} .zip", "{0} .zip"),
        ["Root_Raiz"] = A("(raíz)", "(root)", "(racine)", "(根)", "(ルート)", "(kök)", "(rot)"),

        // -------- Títulos de ventanas y tooltips secundarios --------
        ["Tip_Cerrar"] = A("Cerrar (Esc)", "Close (Esc)", "Fermer (Échap)", "关闭 (Esc)", "閉じる (Esc)", "Kapat (Esc)", "Stäng (Esc)"),
        ["Tip_GestionarLic"] = A("Gestionar licencia", "Manage license", "Gérer la licence", "管理许可证", "ライセンスを管理", "Lisansı yönet", "Hantera licens"),
        ["Win_VistaPrevia"] = A("Vista previa", "Preview", "Aperçu", "预览", "プレビュー", "Önizleme", "Förhandsvisning"),
        ["Win_ModelosCarpeta"] = A("Modelos de la carpeta", "Folder models", "Modèles du dossier", "文件夹模型", "フォルダのモデル", "Klasör modelleri", "Mappens modeller"),
        ["Win_Borrar"] = A("Borrar", "Delete", "Supprimer", "删除", "削除", "Sil", "Ta bort"),
        ["Win_FuncionPro"] = A("Función Pro", "Pro feature", "Fonctionnalité Pro", "Pro 功能", "Pro機能", "Pro özelliği", "Pro-funktion"),
        ["Win_Mover"] = A("Mover", "Move", "Déplacer", "移动", "移動", "Taşı", "Flytta"),

        // -------- Strings del sitio web exportado y menú mover --------
        ["Web_De"] = A("de", "of", "sur", "/", "/", "/", "av"),
        ["Web_CerrarTitle"] = A("Cerrar (Esc)", "Close (Esc)", "Fermer (Échap)", "关闭 (Esc)", "閉じる (Esc)", "Kapat (Esc)", "Stäng (Esc)"),
        ["Ctx_Mover"] = A("➡\uFE0F Mover a…", "➡\uFE0F Move to…", "➡\uFE0F Déplacer vers…", "➡\uFE0F 移动到…", "➡\uFE0F 移動先…", "➡\uFE0F Taşı…", "➡\uFE0F Flytta till…"),

        // -------- Mover archivos/carpetas --------
        ["Mover_Titulo"] = A("Mover a…", "Move to…", "Déplacer vers…", "移动到…", "移動先…", "Şuraya taşı…", "Flytta till…"),
        ["Mover_VasAMover"] = A("Vas a mover:", "You are about to move:", "Vous allez déplacer :", "你将移动：", "移動する項目:", "Taşınacak:", "Du flyttar:"),
        ["Mover_Carpeta"] = A("Carpeta", "Folder", "Dossier", "文件夹", "フォルダ", "Klasör", "Mapp"),
        ["Mover_Archivo"] = A("Archivo", "File", "Fichier", "文件", "ファイル", "Dosya", "Fil"),
        ["Mover_Destino"] = A("Destino", "Destination", "Destination", "目标", "移動先", "Hedef", "Mål"),
        ["Mover_SinDestino"] = A(
            "Elegí una carpeta de destino…",
            "Choose a destination folder…",
            "Choisissez un dossier de destination…",
            "选择目标文件夹…",
            "移動先フォルダを選択…",
            "Hedef klasör seçin…",
            "Välj en målmapp…"),
        ["Mover_Elegir"] = A("Elegir carpeta…", "Choose folder…", "Choisir un dossier…", "选择文件夹…", "フォルダを選択…", "Klasör seç…", "Välj mapp…"),
        ["Mover_ElegirDestino"] = A(
            "Elegí la carpeta de destino",
            "Choose the destination folder",
            "Choisissez le dossier de destination",
            "选择目标文件夹",
            "移動先フォルダを選択",
            "Hedef klasörü seçin",
            "Välj målmapp"),
        ["Mover_Confirmar"] = A("Mover", "Move", "Déplacer", "移动", "移動", "Taşı", "Flytta"),
        ["Mover_Cancelar"] = A("Cancelar", "Cancel", "Annuler", "取消", "キャンセル", "İptal", "Avbryt"),
        ["Mover_Ok"] = A(
            "{0} movido a {1} ✅",
            "{0} moved to {1} ✅",
            "{0} déplacé vers {1} ✅",
            "{0} 已移动到 {1} ✅",
            "{0} を {1} に移動しました ✅",
            "{0}, {1} konumuna taşındı ✅",
            "{0} flyttad till {1} ✅"),
        ["Mover_Existe"] = A(
            "Ya existe «{0}» en el destino. Elegí otra carpeta o renombralo primero.",
            "\"{0}\" already exists at the destination. Choose another folder or rename it first.",
            "« {0} » existe déjà dans la destination. Choisissez un autre dossier ou renommez-le.",
            "目标位置已存在“{0}”。请选择其他文件夹或先重命名。",
            "移動先に「{0}」が既に存在します。別のフォルダを選ぶか名前を変更してください。",
            "Hedefte \"{0}\" zaten var. Başka bir klasör seçin veya önce yeniden adlandırın.",
            "\"{0}\" finns redan i målet. Välj en annan mapp eller byt namn först."),
        ["Mover_Error"] = A(
            "No pude mover:\n{0}",
            "Could not move:\n{0}",
            "Impossible de déplacer :\n{0}",
            "无法移动：\n{0}",
            "移動できませんでした:\n{0}",
            "Taşınamadı:\n{0}",
            "Kunde inte flytta:\n{0}"),
        ["Mover_EnZip"] = A(
            "No se puede mover un archivo que está dentro de un .zip.",
            "You can't move a file that is inside a .zip.",
            "Impossible de déplacer un fichier situé dans un .zip.",
            "无法移动 .zip 内的文件。",
            ".zip内のファイルは移動できません。",
            ".zip içindeki bir dosya taşınamaz.",
            "Du kan inte flytta en fil som ligger i en .zip."),
        ["Mover_MismoLugar"] = A(
            "El destino es la misma carpeta de origen.",
            "The destination is the same as the source folder.",
            "La destination est le même dossier que la source.",
            "目标与源文件夹相同。",
            "移動先が元のフォルダと同じです。",
            "Hedef, kaynak klasörle aynı.",
            "Målet är samma som källmappen."),
        ["Mover_DentroSiMismo"] = A(
            "No podés mover una carpeta dentro de sí misma.",
            "You can't move a folder into itself.",
            "Impossible de déplacer un dossier dans lui-même.",
            "无法将文件夹移动到其自身内部。",
            "フォルダを自分自身の中に移動できません。",
            "Bir klasörü kendi içine taşıyamazsın.",
            "Du kan inte flytta en mapp in i sig själv."),

        // -------- Ayuda: buscar actualizaciones y ocultar los archivos de la app --------
        ["Update_Verificando"] = A(
            "Buscando actualizaciones…",
            "Checking for updates…",
            "Recherche de mises à jour…",
            "正在检查更新…",
            "更新を確認しています…",
            "Güncellemeler denetleniyor…",
            "Söker efter uppdateringar…"),
        ["Update_AlDia"] = A(
            "Ya tenés la última versión ✅",
            "You already have the latest version ✅",
            "Vous avez déjà la dernière version ✅",
            "已是最新版本 ✅",
            "最新バージョンです ✅",
            "En son sürümü kullanıyorsunuz ✅",
            "Du har redan den senaste versionen ✅"),
        ["Update_Error"] = A(
            "No pude buscar actualizaciones. Revisá tu conexión.",
            "Could not check for updates. Check your connection.",
            "Impossible de rechercher des mises à jour. Vérifiez votre connexion.",
            "无法检查更新。请检查网络连接。",
            "更新を確認できませんでした。接続を確認してください。",
            "Güncellemeler denetlenemedi. Bağlantınızı kontrol edin.",
            "Kunde inte söka efter uppdateringar. Kontrollera anslutningen."),
        ["Ajustes_OcultarError"] = A(
            "No pude cambiar la visibilidad de los archivos de la app.",
            "Could not change the visibility of the app's files.",
            "Impossible de modifier la visibilité des fichiers de l'application.",
            "无法更改应用文件的可见性。",
            "アプリのファイルの表示を変更できませんでした。",
            "Uygulama dosyalarının görünürlüğü değiştirilemedi.",
            "Kunde inte ändra synligheten för appens filer."),
        ["Update_Disponible"] = A(
            "Hay una nueva versión disponible: {0}",
            "A new version is available: {0}",
            "Une nouvelle version est disponible : {0}",
            "有新版本可用：{0}",
            "新しいバージョンがあります: {0}",
            "Yeni bir sürüm mevcut: {0}",
            "En ny version finns tillgänglig: {0}"),
        ["Update_Descargar"] = A("Descargar", "Download", "Télécharger", "下载", "ダウンロード", "İndir", "Ladda ner"),
        ["Update_Buscar"] = A(
            "Buscar actualizaciones",
            "Check for updates",
            "Rechercher des mises à jour",
            "检查更新",
            "更新を確認",
            "Güncellemeleri denetle",
            "Sök efter uppdateringar"),
        ["Update_AlAbrir"] = A(
            "Revisar actualizaciones al abrir la app",
            "Check for updates when the app opens",
            "Rechercher des mises à jour à l'ouverture de l'application",
            "打开应用时检查更新",
            "アプリ起動時に更新を確認",
            "Uygulama açılırken güncellemeleri denetle",
            "Sök efter uppdateringar när appen öppnas"),
        ["Ajustes_Ocultar"] = A(
            "Ocultar los archivos de la app",
            "Hide the app's files",
            "Masquer les fichiers de l'application",
            "隐藏应用的文件",
            "アプリのファイルを隠す",
            "Uygulama dosyalarını gizle",
            "Dölj appens filer"),

        // -------- Lang_Reiniciar: confirmar antes de reiniciar al cambiar idioma --------
        ["Lang_Reiniciar"] = A(
            "El idioma se aplicará al reiniciar la aplicación. ¿Reiniciar ahora?",
            "The language will apply after restarting the app. Restart now?",
            "La langue sera appliquée au redémarrage. Redémarrer maintenant ?",
            "语言将在重启应用后生效。现在重启吗？",
            "言語はアプリの再起動後に適用されます。今すぐ再起動しますか？",
            "Dil, uygulama yeniden başlatıldığında uygulanır. Şimdi yeniden başlatılsın mı?",
            "Språket tillämpas efter omstart. Starta om nu?"),
    };
}
