/*
 * Checks offline licenses. A license file is JSON holding a "data" string and a base64 "sig".
 * Verify checks an RSA SHA-256 PKCS#1 signature over the UTF-8 bytes of data with the embedded
 * public key, then reads the product, expiry, name and email from data. Activate verifies a chosen
 * file, copies it to a per-user store and sets the static state. Load re-verifies that stored
 * copy, and Deactivate deletes it. IsPro, HolderName and HolderEmail are shared state set only by
 * these three methods.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace TotalStl3mfViewer {
    /// <summary>
    /// Licencias PRO offline: claves RSA. Livianas para la app — solo carga la
    /// clave pública y verifica firmas.
    /// </summary>
    public static class LicenseManager {
        /// <summary>
        /// Base64 of a DER SubjectPublicKeyInfo, imported fresh on every Verify call; only the
        /// public half is held, so the app can check signatures but not create them.
        /// </summary>
        private const string PublicKeyB64 =
          "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEA5VL+iR/WPPeHKEaOwk1KPUY2zOY4Ww8DjjjA8izKySxPBpQshRyJcF90L/dAkKs7A8GQ5NtQuqBAaAmQhagb9Ay80L+hsZTZC/+xeTxxWPGm9X7XEUbViJNNgvsoLJ4OQzJM1JdCDc3NKdlMC791SuG73kIzLExi3LudEGkIQUs7GHqcnzKyXO84WV0Spp52KvrBm1jBXDggjjA9jJvN4N2g4j9vhXUD6jSAe8LB/g+IWcFEUsPdMCckF/JbWGEXwfNAk0HkfDUE0ffdO44IfVL7HOoAzw6qGnvncGjO+SiGlgWYfhEuuXU00Ao/RC5eeytQkapd0sUMvt6UOU0aKQIDAQAB";

        public static bool IsPro { get; private set; }
        public static string HolderName { get; private set; }
        public static string HolderEmail { get; private set; }

        private static string Dir {
            get {
                // Per-user local application data folder; Activate writes here and Load reads the
                // same path through StorePath.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TotalStl3mfViewer");
            }
        }
        private static string StorePath { get { return Path.Combine(Dir, "license.lic"); } }

        /// <summary>Lee y verifica una licencia ya guardada (al arrancar).</summary>
        public static void Load() {
            // State is reset before reading, so a missing, unreadable or rejected stored file
            // leaves the app non-PRO even after an earlier Activate.
            IsPro = false; HolderName = null; HolderEmail = null;
            try {
                if (!File.Exists(StorePath)) return;
                string n, e, _err;
                // The stored copy is verified again on every load, so a file edited or expired
                // since activation is rejected; the error text is dropped here.
                if (Verify(File.ReadAllText(StorePath), out n, out e, out _err)) {
                    IsPro = true; HolderName = n; HolderEmail = e;
                }
            } catch { IsPro = false; }
        }

        /// <summary>Valida un archivo de licencia y, si es válido, lo guarda y activa PRO.</summary>
        public static bool Activate(string licPath, out string message) {
            try {
                string json = File.ReadAllText(licPath);
                string n, e, err;
                if (!Verify(json, out n, out e, out err)) { message = err ?? "La licencia no es válida."; return false; }
                // Nothing is written until verification passes; the original text is stored
                // verbatim so its signature still checks on the next Load.
                Directory.CreateDirectory(Dir);
                File.WriteAllText(StorePath, json);
                IsPro = true; HolderName = n; HolderEmail = e;
                message = "¡Licencia Pro activada! Gracias, " + n + ".";
                return true;
            } catch (Exception ex) {
                // A read or write failure lands here; if the write throws, the static state has
                // not been changed yet.
                message = "No pude leer el archivo de licencia:\n" + ex.Message;
                return false;
            }
        }

        public static void Deactivate() {
            // A failed delete is ignored: memory is cleared, but a remaining file would make the
            // next Load restore PRO.
            try { if (File.Exists(StorePath)) File.Delete(StorePath); } catch { }
            IsPro = false; HolderName = null; HolderEmail = null;
        }

        // esquema: {"data":"<json>","sig":"<b64>"}, firma SHA256withRSA sobre los bytes UTF-8 de data
        private static bool Verify(string licJson, out string name, out string email, out string error) {
            name = null; email = null; error = null;
            try {
                using (JsonDocument root = JsonDocument.Parse(licJson)) {
                    JsonElement r = root.RootElement;
                    string data = r.GetProperty("data").GetString() ?? "";
                    string sig = r.GetProperty("sig").GetString() ?? "";
                    // A missing "data" or "sig" makes GetProperty throw, which the outer catch
                    // turns into the generic message; empty strings are rejected here instead.
                    if (data.Length == 0 || sig.Length == 0) { error = "Archivo de licencia incompleto."; return false; }
                    using (RSA rsa = RSA.Create()) {
                        int consumed; rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(PublicKeyB64), out consumed);
                        bool ok = rsa.VerifyData(Encoding.UTF8.GetBytes(data), Convert.FromBase64String(sig),
                                                 HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                        if (!ok) { error = "La firma de la licencia no es válida (archivo alterado o no oficial)."; return false; }
                        // The payload is parsed as JSON only after its signature has passed.
                        using (JsonDocument d = JsonDocument.Parse(data)) {
                            JsonElement p = d.RootElement;
                            JsonElement prod;
                            // "prod" is optional: when absent the check passes, and a non-string
                            // value throws into the generic catch.
                            if (p.TryGetProperty("prod", out prod) && prod.GetString() != "TotalStl3mfViewer") {
                                error = "La licencia no corresponde a este producto."; return false;
                            }
                            JsonElement exp;
                            if (p.TryGetProperty("expires", out exp) && exp.ValueKind == JsonValueKind.String) {
                                // Only the date parts are compared, so a license whose expiry
                                // equals today's UTC date still passes; a date that fails to parse
                                // is ignored.
                                DateTime dt; if (DateTime.TryParse(exp.GetString(), out dt) && dt.Date < DateTime.UtcNow.Date) {
                                    error = "La licencia venció el " + dt.ToString("dd/MM/yyyy") + "."; return false;
                                }
                            }
                            JsonElement nm, em;
                            // Name and email are optional and come back null when absent.
                            name = p.TryGetProperty("name", out nm) ? nm.GetString() : null;
                            email = p.TryGetProperty("email", out em) ? em.GetString() : null;
                            return true;
                        }
                    }
                }
            } catch { error = "El archivo no es una licencia válida."; return false; }
        }
    }
}
