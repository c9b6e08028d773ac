using System;
using System.Collections.Generic;
using System.Globalization;
using AlnoTo;

namespace AlnoTo
{
    /// <summary>
    /// Gestore del linguaggio dell'interfaccia
    /// </summary>
    public static class LanguageManager
    {
        /// <summary>
        /// Evento che indica che l'utente ha cambiato il linguaggio dell'interfaccia
        /// </summary>
        public static event EventHandler LanguageChanged;

        private static readonly List<Action<CultureInfo>> _handlers = new List<Action<CultureInfo>>();
        
        /// <summary>
        /// Linguaggio corrente
        /// </summary>
        public static CultureInfo CurrentCulture { get; private set; }

        /// <summary>
        /// Cambia il linguaggio dell'interfaccia
        /// </summary>
        /// <param name="cultureName"></param>
        public static void SetLanguage(string cultureName)
        {
            LanguageManager.CurrentCulture = new CultureInfo(cultureName);
            Language.Culture = CurrentCulture;

            if (LanguageManager.LanguageChanged != null)
            {
                LanguageManager.LanguageChanged(null, new EventArgs());
                
            }
        }

        public static void Register(Action<CultureInfo> handler)
        {
            _handlers.Add(handler);
        }

        /// <summary>
        /// Cambia il linguaggio dell'interfaccia
        /// </summary>
        /// <param name="culture"></param>
        public static void SetLanguage(CultureInfo culture)
        {
            foreach (Action<CultureInfo> h in _handlers)
            {
                h(culture);
            }
        }


    }
}
