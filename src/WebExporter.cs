/*
 * Builds a static catalog site for a list of StlItem inside a TotalSTL_Web folder under the chosen
 * destination, and returns the path of its index.html. Export first writes a resized logo and one
 * numbered PNG thumbnail per item. It then groups the items with GroupByFolder. Each group becomes
 * either a plain card from BuildCardHtml or a collage card whose models are serialized with JsStr
 * into a GROUPS object literal. BuildHtml wraps the cards and that object into one page, whose
 * script filters cards by their data-search text and fills a modal from GROUPS. Text placed in
 * markup goes through WebUtility.HtmlEncode, text placed in script through JsStr, and message text
 * inside links through Uri.EscapeDataString.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;

namespace TotalStl3mfViewer;

/// <summary>
/// Exporta la biblioteca a un sitio web estatico: cada modelo (.stl o .3mf) con su
/// miniatura, un buscador y botones de compra, ayuda y contacto por WhatsApp.
/// Los modelos quedan AGRUPADOS POR CARPETA: una carpeta con varios modelos se
/// muestra como una tarjeta (con su nombre y ruta) que abre un modal con todos
/// sus modelos.
/// </summary>
public static class WebExporter
{
    /// <summary>
    /// Returns the full path of the written index.html. With an empty list no thumbnails or cards
    /// are written, GROUPS becomes an empty object, the footer shows 0, and the page's filter shows
    /// the empty message on load.
    /// </summary>
    public static string Export(List<StlItem> items, string destFolder)
    {
        // Output always goes under this fixed subfolder, so a second export to the same
        // destination overwrites earlier files with the same names.
        string root = Path.Combine(destFolder, "TotalSTL_Web");
        // Creating the thumbs subfolder also creates the root folder, which the logo and
        // index.html need.
        Directory.CreateDirectory(Path.Combine(root, "thumbs"));

        // The pack URI reads the logo from the application's resources, and 128 is the decoded
        // width in pixels.
        SaveLogoResized("pack://application:,,,/icono.png",
                        Path.Combine(root, "logo.png"), 128);

        // Rutas de miniaturas relativas al index.html
        var thumbMap = new Dictionary<StlItem, string>();
        // n follows input order, not group order, so thumbnail file names stay independent of how
        // the folders are sorted later.
        int n = 0;
        foreach (StlItem it in items)
        {
            // D4 zero-pads the number, so item 7 becomes thumbs/0007.png. The forward slash keeps
            // the path usable as a URL relative to index.html.
            string rel = $"thumbs/{n:D4}.png";
            // The as cast turns a thumbnail that is not a BitmapSource into null, and SavePng then
            // writes nothing for it.
            SavePng(it.Thumbnail as BitmapSource, Path.Combine(root, rel));
            // Later loops look up each item's thumbnail path here after grouping has reordered the
            // items.
            thumbMap[it] = rel;
            n++;
        }

        // --- Agrupar los modelos por carpeta ------------------------------
        var groups = GroupByFolder(items);

        // Holds the top-level cards in group order, newest folder first.
        var sb = new StringBuilder();          // tarjetas del catalogo (inicial)
        // Collects comma-separated "gid":{...} members that become the GROUPS object in the page
        // script.
        var groupsJs = new StringBuilder();    // datos de cada grupo para el modal
        // gi advances only for groups with several models, so collage ids run g0, g1, … without
        // gaps. count is the total number of items shown in the footer.
        int gi = 0, count = items.Count;

        foreach (var list in groups)
        {
            // A single-model group gets a plain card, does not use a group id and adds nothing to
            // GROUPS.
            if (list.Count == 1)
            {
                // Carpeta con un solo modelo: tarjeta simple, sin modal
                sb.Append(BuildCardHtml(list[0], thumbMap[list[0]]));
                continue;
            }

            // --- Carpeta con varios modelos: tarjeta coleccion + modal ---
            string gid = "g" + gi;
            // The group's display folder comes from its first item, which is the newest one
            // because GroupByFolder sorts each group by Modified, descending.
            string dirDisp = WebUtility.HtmlEncode(list[0].RelativeDir);
            string nameDisp = WebUtility.HtmlEncode(FolderNameOf(list[0]));
            // The search text joins the folder path and every file name in lower case, so typing
            // any model's name finds its folder card. For example, folder "Figuras" with a.stl and
            // b.3mf gives "figuras a.stl b.3mf". It is HTML-encoded because it goes into an
            // attribute, and the browser decodes it again in getAttribute.
            string searchAll = WebUtility.HtmlEncode(
                (list[0].RelativeDir + " " + string.Join(" ", list.Select(i => i.FileName)))
                .ToLowerInvariant());

            // The first four thumbnails fill the collage's 2×2 grid; any further models appear
            // only in the modal.
            var thumbs = new StringBuilder();
            foreach (StlItem it in list.Take(4))
                thumbs.Append($"<img loading=\"lazy\" src=\"{thumbMap[it]}\" alt=\"\">");

            // data-count carries the group size, so the page counts models rather than cards. The
            // group id is "g" plus digits, so it can sit unescaped inside the onclick quotes.
            sb.Append($@"
      <div class=""card folder"" data-search=""{searchAll}"" data-count=""{list.Count}"" onclick=""openGroup('{gid}')"">
        <div class=""collage"">{thumbs}
          <span class=""chip"">{Loc.F("Web_ChipModelos", list.Count)}</span>
        </div>
        <div class=""meta"">
          <div class=""name"" title=""{nameDisp}"">{nameDisp}</div>
          <div class=""dir"" title=""{dirDisp}"">📂 {dirDisp}</div>
          <span class=""wa"">{Loc.F("Web_VerModelos", list.Count)}</span>
        </div>
      </div>");

            // Items del grupo para el modal (JSON con rutas de miniaturas relativas)
            var models = new StringBuilder();
            for (int k = 0; k < list.Count; k++)
            {
                StlItem it = list[k];
                // The message prefix plus the file name is percent-encoded so that it fits in the
                // query string as a single text parameter.
                string msg = Uri.EscapeDataString(Launcher.WhatsAppMensaje + it.FileName);
                string waCard = "https://wa.me/5490000000000?text=" + msg;
                // A comma goes before every model except the first, keeping the array valid.
                if (k > 0) models.Append(',');
                // Each model object has the img, name and size fields that the page's openGroup
                // reads when it builds the modal cards.
                models.Append('{')
                      .Append("\"img\":").Append(JsStr(thumbMap[it])).Append(',')
                      .Append("\"name\":").Append(JsStr(it.FileName)).Append(',')
                      .Append("\"size\":").Append(JsStr(it.SizeText)).Append(',')
                      .Append("\"wa\":").Append(JsStr(waCard))
                      .Append('}');
            }
            // Same separator rule as for models, applied between group members.
            if (gi > 0) groupsJs.Append(',');
            // The key is the same gid passed to openGroup, which looks it up with GROUPS[gid].
            groupsJs.Append(JsStr(gid)).Append(":{")
                    .Append("\"name\":").Append(JsStr(FolderNameOf(list[0]))).Append(',')
                    .Append("\"dir\":").Append(JsStr(list[0].RelativeDir)).Append(',')
                    .Append("\"models\":[").Append(models).Append("]}");
            gi++;
        }

        string waHeader = "https://wa.me/5490000000000?text=" +
            Uri.EscapeDataString(Launcher.WhatsAppContacto);

        // The members are wrapped in braces, so with no multi-model groups the page gets {}, and
        // openGroup is never called because no collage cards exist.
        string html = BuildHtml(sb.ToString(), count, waHeader,
                                "{" + (groupsJs.Length > 0 ? groupsJs.ToString() : "") + "}");
        string indexPath = Path.Combine(root, "index.html");
        // UTF8Encoding(false) writes no byte-order mark; the page declares utf-8 in its meta tag.
        File.WriteAllText(indexPath, html, new System.Text.UTF8Encoding(false));
        return indexPath;
    }

    /// <summary>Tarjeta HTML de un modelo con su miniatura, nombre y carpeta.</summary>
    private static string BuildCardHtml(StlItem it, string thumbPath)
    {
        // The encoded file name is used for the image alt text, the visible name and its tooltip.
        string fn = WebUtility.HtmlEncode(it.FileName);
        string rel = WebUtility.HtmlEncode(it.RelativeDir);
        // File name plus folder in lower case, matched by the page script against the lower-cased
        // query.
        string searchable = WebUtility.HtmlEncode((it.FileName + " " + it.RelativeDir).ToLowerInvariant());
        string msg = Uri.EscapeDataString(Launcher.WhatsAppMensaje + it.FileName);
        string wa = "https://wa.me/5490000000000?text=" + msg;

        // data-count is fixed at 1, and the card has no onclick, so it never opens the modal.
        return $@"
      <div class=""card"" data-search=""{searchable}"" data-count=""1"">
        <div class=""thumb""><img loading=""lazy"" src=""{thumbPath}"" alt=""{fn}""></div>
        <div class=""meta"">
          <div class=""name"" title=""{fn}"">{fn}</div>
          <div class=""dir"" title=""{rel}"">📂 {rel}</div>
        </div>
      </div>";
    }

    /// <summary>Modelos agrupados por carpeta (GroupKey), el más nuevo primero; la carpeta más reciente primero.</summary>
    internal static List<List<StlItem>> GroupByFolder(List<StlItem> items) =>
        items.GroupBy(i => i.GroupKey)
            .Select(g => g.OrderByDescending(i => i.Modified).ToList())
            .OrderByDescending(list => list.Max(i => i.Modified))
            .ToList();

    /// <summary>Nombre de la carpeta visible de un modelo (o carpeta dentro del ZIP).</summary>
    internal static string FolderNameOf(StlItem item)
    {
        // Items inside a ZIP have no real parent folder on disk, so their relative folder is shown
        // instead.
        if (item.IsInZip) return item.RelativeDir;
        // GetDirectoryName can return null, which is treated as an empty path.
        string d = Path.GetDirectoryName(item.FullPath) ?? string.Empty;
        // Trimming trailing separators makes GetFileName return the last folder segment, for
        // example "C:\Modelos\Autos\x.stl" gives "Autos".
        string name = Path.GetFileName(d.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        // An empty segment, as with an empty directory path, falls back to RelativeDir.
        return string.IsNullOrEmpty(name) ? item.RelativeDir : name;
    }

    /// <summary>Serializacion de cadena como literal JS seguro para incrustar en HTML.</summary>
    private static string JsStr(string s)
    {
        // The opening and closing double quotes make the result valid both as a JSON string and as
        // a JavaScript literal.
        var sb = new StringBuilder("\"");
        foreach (char c in s)
        {
            switch (c)
            {
                // Backslash and quote are escaped so that a name cannot end the literal early.
                case '\\': sb.Append("\\\\"); break;
                case '"': sb.Append("\\\""); break;
                // Raw line breaks are not allowed inside a string literal, so they become escape
                // sequences.
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '<': sb.Append("\\u003c"); break;
                case '>': sb.Append("\\u003e"); break;
                case '&': sb.Append("\\u0026"); break;
                default: sb.Append(c); break;
            }
        }
        sb.Append('"');
        return sb.ToString();
    }

    internal static void SavePng(BitmapSource? src, string path)
    {
        // A missing source writes no file at all.
        if (src == null) return;
        // File.Create replaces any existing file at the path.
        using var stream = File.Create(path);
        WritePng(src, stream);
    }

    /// <summary>
    /// Encodes a single-frame PNG into the caller's stream. The stream is not closed here, so the
    /// caller keeps ownership of it.
    /// </summary>
    internal static void WritePng(BitmapSource src, Stream stream)
    {
        var encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(src));
        encoder.Save(stream);
    }

    private static void SaveLogoResized(string uri, string path, int px)
    {
        // Any failure while loading or writing is swallowed, so the export goes on without a new
        // logo while the page still points to logo.png.
        try
        {
            // Misma imagen/escala que el logo del titulo en WPF.
            var bmp = new BitmapImage();
            // WPF requires property changes on a BitmapImage to sit between BeginInit and EndInit.
            bmp.BeginInit();
            bmp.UriSource = new Uri(uri);
            // Only the width is set, so the decoder scales the height to keep the aspect ratio.
            bmp.DecodePixelWidth = px;
            // OnLoad decodes the whole image at EndInit, so the resource is not read again later.
            bmp.CacheOption = BitmapCacheOption.OnLoad;
            bmp.EndInit();
            // Freezing makes the bitmap immutable before it is handed to the encoder.
            bmp.Freeze();

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            using var stream = File.Create(path);
            encoder.Save(stream);
        }
        catch { /* ya existia copiada o no se puede */ }
    }

    /// <summary>
    /// In this interpolated verbatim string, doubled braces and quotes produce literal CSS and
    /// script braces and quotes. Values are inserted as they are, so the cards, links and GROUPS
    /// must arrive already encoded. The script runs filtrar once at load to fill the counter; an
    /// empty query matches every card because indexOf('') is 0. filtrar sums data-count over the
    /// visible top-level cards, so a card of 1 and a collage of 3 with only the collage matching
    /// shows "3 … 4". openGroup escapes each model field with esc before building the modal, and
    /// closing the modal restores page scrolling.
    /// </summary>
    private static string BuildHtml(string cards, int count, string waHeader, string groupsJson) => $@"<!DOCTYPE html>
<html lang=""{Loc.Code}"">
<head>
<meta charset=""utf-8"">
<meta name=""viewport"" content=""width=device-width, initial-scale=1"">
<link rel=""icon"" href=""logo.png"">
<title>{Loc.T("Web_Title")}</title>
<style>
  :root {{ --verde:#A0B24C; --verdeN:#B5E14A; --bg:#1A1A1A; --barra:#242424; --card:#2C2C2C;
           --txt:#F2F2F2; --txt2:#9A9A9A; --borde:#3A3A3A; }}
  * {{ box-sizing:border-box; }}
  body {{ margin:0; background:var(--bg); color:var(--txt); font-family:'Segoe UI',Arial,sans-serif; overflow-x:hidden; }}
  header {{ background:var(--barra); padding:16px 22px; border-bottom:1px solid var(--borde);
            position:sticky; top:0; z-index:10; }}
  .htop {{ display:flex; align-items:center; gap:14px; flex-wrap:wrap; }}
  .htop img {{ width:46px; height:46px; }}
  .htitle b {{ font-size:19px; }}
  .htitle div {{ color:var(--txt2); font-size:12px; }}
  .spacer {{ flex:1; }}
  .actions {{ display:flex; gap:10px; align-items:center; flex-wrap:wrap; }}
  .btn {{ display:inline-block; padding:8px 14px; border-radius:8px; text-decoration:none;
          font-size:13px; font-weight:600; cursor:pointer; border:1px solid var(--borde); color:var(--txt); }}
  .btn.green {{ background:var(--verde); color:#1A1A1A; border:none; }}
  .btn.green:hover {{ background:var(--verdeN); }}
  .btn:hover {{ border-color:var(--verde); }}
  .searchbar {{ margin-top:14px; display:flex; gap:10px; align-items:center; }}
  #q {{ flex:1; max-width:420px; padding:10px 14px; border-radius:8px; border:1px solid var(--borde);
        background:var(--card); color:var(--txt); font-size:14px; }}
  #count {{ color:var(--txt2); font-size:13px; }}
  main {{ padding:20px 22px 40px; }}
  .grid {{ display:grid; grid-template-columns:repeat(auto-fill,minmax(210px,1fr)); gap:16px; }}
  .card {{ background:var(--card); border:1px solid var(--borde); border-radius:12px; overflow:hidden;
           display:flex; flex-direction:column; }}
  .card.folder {{ cursor:pointer; }}
  .card.folder:hover {{ border-color:var(--verde); }}
  .thumb {{ background:#232323; aspect-ratio:1/1; display:flex; align-items:center; justify-content:center; }}
  .thumb img {{ width:100%; height:100%; object-fit:contain; padding:8px; }}
  .collage {{ position:relative; background:#232323; aspect-ratio:1/1; display:grid;
              grid-template-columns:1fr 1fr; grid-template-rows:1fr 1fr; gap:4px; padding:6px; }}
  .collage img {{ width:100%; height:100%; object-fit:contain; background:#00000022; border-radius:6px; }}
  .chip {{ position:absolute; left:9px; top:9px; background:#000000cc; color:#fff; font-size:11px;
           font-weight:600; padding:4px 9px; border-radius:9px; }}
  .meta {{ padding:10px 12px 12px; }}
  .name {{ font-weight:600; font-size:13px; white-space:nowrap; overflow:hidden; text-overflow:ellipsis; }}
  .dir {{ color:var(--txt2); font-size:11px; margin-top:3px; white-space:nowrap; overflow:hidden; text-overflow:ellipsis; }}
  .wa {{ display:inline-block; margin-top:8px; font-size:12px; color:var(--verdeN); text-decoration:none; }}
  .wa:hover {{ text-decoration:underline; }}
  .empty {{ color:var(--txt2); padding:40px; text-align:center; }}
  #help {{ display:none; background:var(--card); border:1px solid var(--borde); border-radius:10px;
           padding:16px 18px; margin-top:14px; font-size:13px; color:var(--txt2); line-height:1.5; }}
  #help b {{ color:var(--verde); }}
  /* ---- Modal de carpeta ---- */
  .modal {{ display:none; position:fixed; inset:0; background:#000000d0; z-index:50; padding:28px; overflow:auto; }}
  .modalbox {{ max-width:1100px; margin:0 auto; background:var(--barra); border:1px solid var(--verde);
               border-radius:14px; padding:16px 18px; }}
  .modalhead {{ display:flex; align-items:center; gap:12px; margin-bottom:14px; }}
  .modalhead .mt {{ font-size:16px; font-weight:700; }}
  .modalhead .md {{ color:var(--txt2); font-size:12px; }}
  .modalhead button {{ margin-left:auto; background:transparent; color:var(--txt); border:1px solid var(--borde);
                       border-radius:8px; width:34px; height:34px; cursor:pointer; font-size:14px; }}
  .modalhead button:hover {{ background:#D13438; border-color:#D13438; color:#fff; }}
  footer {{ color:var(--txt2); font-size:12px; text-align:center; padding:22px; border-top:1px solid var(--borde); }}
  footer a {{ color:var(--verdeN); }}
  /* ---- Responsivo ---- */
  @media (max-width:900px) {{
    .grid {{ grid-template-columns:repeat(auto-fill,minmax(170px,1fr)); }}
  }}
  @media (max-width:640px) {{
    header {{ padding:12px 14px; }}
    .htop img {{ width:38px; height:38px; }}
    .htitle b {{ font-size:16px; }}
    .htitle div {{ font-size:11px; }}
    .htitle {{ flex:1 1 100%; order:-1; }}
    .actions {{ flex:1 1 100%; justify-content:flex-start; }}
    .actions .btn {{ flex:0 1 auto; }}
    .btn {{ padding:7px 10px; font-size:12px; white-space:nowrap; }}
    .searchbar {{ flex-wrap:wrap; }}
    #q {{ max-width:none; width:100%; }}
    main {{ padding:14px 14px 32px; }}
    .grid {{ grid-template-columns:repeat(auto-fill,minmax(140px,1fr)); gap:12px; }}
    .modal {{ padding:12px; }}
  }}
  @media (max-width:400px) {{
    .grid {{ grid-template-columns:repeat(2,1fr); }}
    .name {{ font-size:12px; }}
  }}
</style>
</head>
<body>
<header>
  <div class=""htop"">
    <img src=""logo.png"" alt=""Nexo Print"">
    <div class=""htitle"">
      <b>Total STL + 3MF Viewer</b>
      <div>{Loc.T("Web_Subtitle")}</div>
    </div>
    <div class=""spacer""></div>
    <div class=""actions"">
      <a class=""btn green"" href=""https://nexoprint.example/impresion-3d"" target=""_blank"" rel=""noopener"">{Loc.T("Btn_Comprar")}</a>
      <a class=""btn"" onclick=""document.getElementById('help').style.display=(document.getElementById('help').style.display==='block'?'none':'block')"">{Loc.T("Btn_Ayuda")}</a>
      <a class=""btn"" href=""{waHeader}"" target=""_blank"" rel=""noopener"">{Loc.T("Btn_Contacto")}</a>
    </div>
  </div>
  <div class=""searchbar"">
    <input id=""q"" type=""search"" placeholder=""{Loc.T("Web_Buscar")}"" oninput=""filtrar()"">
    <span id=""count""></span>
  </div>
  <div id=""help"">
    <b>{Loc.T("Web_ComoTitulo")}</b><br>
    {Loc.T("Web_ComoTexto")}
  </div>
</header>
<main>
  <div class=""grid"" id=""grid"">{cards}
  </div>
  <div class=""empty"" id=""empty"" style=""display:none"">{Loc.T("Web_Vacio")}</div>
</main>

<!-- Modal con todos los modelos de una carpeta -->
<div class=""modal"" id=""modal"" onclick=""if(event.target===this)closeGroup()"">
  <div class=""modalbox"">
    <div class=""modalhead"">
      <div>
        <div class=""mt"" id=""modaltitle""></div>
        <div class=""md"" id=""modaldir""></div>
      </div>
      <button onclick=""closeGroup()"" title=""{Loc.T("Web_CerrarTitle")}"">✕</button>
    </div>
    <div class=""grid"" id=""modalgrid""></div>
  </div>
</div>

<footer>
  {Loc.T("Acerca_IdeaDesarrollo")}<a href=""https://nexoprint.example"" target=""_blank"" rel=""noopener"">Nexo Print</a>
  · Copyright © 2026 · {count} {Loc.T("Web_Modelos")}
</footer>
<script>
  var GROUPS = {groupsJson};

  function filtrar() {{
    var q = document.getElementById('q').value.toLowerCase().trim();
    var cards = document.querySelectorAll('#grid > .card');
    var visModelos = 0, totModelos = 0;
    cards.forEach(function(c) {{
      var n = parseInt(c.getAttribute('data-count') || '1', 10);
      totModelos += n;
      var ok = c.getAttribute('data-search').indexOf(q) !== -1;
      c.style.display = ok ? '' : 'none';
      if (ok) visModelos += n;
    }});
    document.getElementById('empty').style.display = visModelos ? 'none' : 'block';
    document.getElementById('count').textContent = visModelos + ' {Loc.T("Web_De")} ' + totModelos + ' {Loc.T("Web_Modelos")}';
  }}

  function esc(s) {{
    return String(s).replace(/&/g,'&amp;').replace(/</g,'&lt;').replace(/>/g,'&gt;').replace(/\""/g,'&quot;');
  }}

  function openGroup(gid) {{
    var g = GROUPS[gid];
    if (!g) return;
    document.getElementById('modaltitle').textContent = '📁 ' + g.name;
    document.getElementById('modaldir').textContent = '📂 ' + g.dir + ' · ' + g.models.length + ' {Loc.T("Web_Modelos")}';
    var html = '';
    g.models.forEach(function(m) {{
      html += '<div class=""card"">' +
                '<div class=""thumb""><img loading=""lazy"" src=""' + esc(m.img) + '"" alt=""' + esc(m.name) + '""></div>' +
                '<div class=""meta"">' +
                  '<div class=""name"" title=""' + esc(m.name) + '"">' + esc(m.name) + '</div>' +
                  '<div class=""dir"">' + esc(m.size) + '</div>' +
                '</div>' +
              '</div>';
    }});
    document.getElementById('modalgrid').innerHTML = html;
    document.getElementById('modal').style.display = 'block';
    document.body.style.overflow = 'hidden';
  }}

  function closeGroup() {{
    document.getElementById('modal').style.display = 'none';
    document.body.style.overflow = '';
  }}

  document.addEventListener('keydown', function(e) {{ if (e.key === 'Escape') closeGroup(); }});

  filtrar();
</script>
</body>
</html>";
}
