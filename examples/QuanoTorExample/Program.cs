// Example host for the QuanoTor control: a window showing the .ply point cloud named on the command line.
using System;
using System.Windows.Forms;
using PriveTro;

namespace QuanoTorExample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var form = new Form { Text = "QuanoTor example", Width = 800, Height = 450 };
            var quanoTor = new QuanoTor { Dock = DockStyle.Fill };
            form.Controls.Add(quanoTor);
            if (args.Length > 0)
            {
                form.Shown += (s, e) => quanoTor.ShowCloud(args[0]);
            }
            Application.Run(form);
        }
    }
}
