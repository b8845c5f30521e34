// Stand-in for Microsoft Word: a window whose text box is the document, under the add-in's ribbon.
using KhmerCalendars;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Word;
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;

namespace Word
{
    public class WordForm : Form, IServiceProvider
    {
        private readonly TextBox document = new TextBox { Multiline = true, Dock = DockStyle.Fill };

        public WordForm()
        {
            Text = "Word";
            Controls.Add(document);
            new ThisAddIn(new ApplicationFactory(), this).OnStartup();
            foreach (RibbonButton control in new KhmerCalendarRibbon().Controls)
            {
                // ControlSize's type is embedded in the add-in: this program cannot name it.
                bool large = typeof(RibbonButton).GetProperty("ControlSize").GetValue(control).ToString() == "RibbonControlSizeLarge";
                Button button = new Button { Text = control.Label, Dock = DockStyle.Top, Height = large ? 60 : 25 };
                button.Click += (s, e) => control.PerformClick();
                Controls.Add(button);
            }
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            return new ComObject(this, serviceType).GetTransparentProxy();
        }

        // Word's Application and Selection as COM hands them to the add-in, typed by its interop types.
        private class ComObject : RealProxy
        {
            private readonly WordForm word;

            public ComObject(WordForm word, Type type) : base(type)
            {
                this.word = word;
            }

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                if (call.MethodName == "set_Text")
                {
                    word.document.SelectedText = (string)call.Args[0];
                }
                object result = call.MethodName == "get_Selection"
                    ? new ComObject(word, ((MethodInfo)call.MethodBase).ReturnType).GetTransparentProxy()
                    : word.document.SelectedText;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [STAThread]
        private static void Main()
        {
            // Shows what the add-in throws, as Office does.
            Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.ToString(), "Word");
            Application.Run(new WordForm());
        }
    }
}
