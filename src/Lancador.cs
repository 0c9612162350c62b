/*
 * Checks the executable's folder for a tools script and a "bbport" folder, then starts Windows
 * PowerShell hidden to run that script and exits without waiting for it. If either is missing, it
 * shows an extraction hint; if the start throws, it shows the exception message. Returns 0 on
 * launch, otherwise 1.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Windows.Forms;

internal static class Lancador
{
    const string Titulo = "Caçadores BR - Seamless Co-op";
    /// <summary>
    /// Chooses Portuguese when either the UI culture or the regional culture name starts with "pt",
    /// such as "pt-BR"; otherwise it chooses English.
    /// </summary>
    static string T(string pt, string en)
    {
        bool brasil = CultureInfo.CurrentUICulture.Name.StartsWith("pt") || CultureInfo.CurrentCulture.Name.StartsWith("pt");
        return brasil ? pt : en;
    }

    [STAThread]
    static int Main()
    {
        // Resolves paths from the executable's folder, so they do not depend on the working
        // directory at launch.
        string raiz = AppDomain.CurrentDomain.BaseDirectory;
        string ferramentas = Path.Combine(raiz, "ferramentas");
        string script = Path.Combine(ferramentas, "atualizar.ps1");
        if (!File.Exists(script))
            script = Path.Combine(ferramentas, "jogar.ps1"); // compatibilidade com versões anteriores
        // The error message treats a missing script or "bbport" folder as a sign that the zip was
        // not fully extracted.
        if (!File.Exists(script) || !Directory.Exists(Path.Combine(raiz, "bbport")))
        {
            MessageBox.Show(T("Primeiro EXTRAIA o zip inteiro (botão direito no zip > Extrair Tudo) e depois abra o Jogar Seamless Co-op da pasta extraída.", "First EXTRACT the whole zip (right-click the zip > Extract All) and then open Jogar Seamless Co-op from the extracted folder."),
                            Titulo, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }

        string powershell = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System),
                                         @"WindowsPowerShell\v1.0\powershell.exe");
        try
        {
            // The quotes keep a script path that contains spaces as one argument, and Bypass lets
            // the script run under any execution policy.
            ProcessStartInfo psi = new ProcessStartInfo(powershell,
                "-NoProfile -ExecutionPolicy Bypass -WindowStyle Hidden -File \"" + script + "\"");
            psi.UseShellExecute = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.WorkingDirectory = raiz;
            // The call does not wait for the script, so returning 0 only means that PowerShell
            // started.
            Process.Start(psi);
            return 0;
        }
        catch (Exception ex)
        {
            MessageBox.Show(T("Não consegui abrir o jogo:\n\n", "Could not start the game:\n\n")
                          + ex.Message + T("\n\nTente pelo arquivo ferramentas\\JOGAR.cmd e mande um print para o Davi.", "\n\nTry ferramentas\\JOGAR.cmd and post a screenshot on the Caçadores BR Discord."),
                            Titulo, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }
    }
}
