namespace Draberix.Framework.Core.Resources
{
    /// <summary>
    /// Classe que agrupa os caracteres especiais de strings e obtenção de mascaras.
    /// </summary>
    public static class StringResource
    {
        #region Mascaras

        /// <summary>
        /// Mascara de Telefone 
        /// </summary>
        public const string MASK_PHONE = "(00) 0000-0000";

        /// <summary>
        /// Mascara de CNPJ  
        /// </summary>
        public const string MASK_CNPJ = "00.000.000/0000-00";

        /// <summary>
        /// Mascara de Cep 
        /// </summary>
        public const string MASK_CEP = "00.000-000";

        /// <summary>
        /// Mascara de Date 
        /// </summary>
        public const string MASK_DATE = "00/00/0000";

        /// <summary>
        /// Mascara de DataTime 
        /// </summary>
        public const string MASK_DATETIME = "00/00/0000 00:00:00";

        /// <summary>
        /// Mascara de CPF 
        /// </summary>
        public const string MASK_CPF = "000.000.000-00";

        /// <summary>
        /// Mascara CNPJ
        /// </summary>
        public const string MSK_CNPJ = "##.###.###/####-##";

        /// <summary>
        /// Mascara CPF
        /// </summary>
        public const string MSK_CPF = "###.###.###-##";

        /// <summary>
        /// Mascara CEP
        /// </summary>
        public const string MSK_CEP = "#####-###";

        /// <summary>
        /// Mascara DATA
        /// </summary>
        public const string MSK_DATA = "dd/MM/yyyy";

        /// <summary>
        /// Mascara Quantidade
        /// </summary>
        public const string MSK_QTDE = "#,####0.0000";

        /// <summary>
        /// Mascara Valor
        /// </summary>
        public const string MSK_VALOR = "#,##0.00##";

        #endregion

        #region Special Characters

        /// <summary>
        /// Caracteres comerciais 
        /// "©", "®", "™", "£", "¢", "€", "¥", "¤", "₢", "₣", "₤", "₥", "₦", "₧", "₨", 
        /// "₩", "₪", "₫", "₭", "₮", "₯"
        /// </summary>
        public static readonly char[] COMMERCIAL_CHARACTERS = new char[] { 
            '©', '®', '™', '£', '¢', '€', '¥', '¤', '₢', '₣', '₤', '₥', '₦', '₧',
            '₨', '₩', '₪', '₫', '₭', '₮', '₯' };

        /// <summary>
        /// Caracteres Geek
        /// "α", "Α", "β", "Β", "γ", "Γ", "δ", "Δ", "ε", "Ε", "ζ", "Ζ", "η", "Η", "θ", "Θ", 
        /// "ι", "Ι", "κ", "Κ", "λ", "Λ", "μ", "Μ", "ν", "Ν", "ξ", "Ξ", "ο", "Ο", "π", "Π", 
        /// "ρ", "Ρ", "σ", "Σ", "ς", "τ", "Τ", "υ", "Υ", "φ", "Φ", "χ", "Χ", "ψ", "Ψ", "ω", 
        /// "Ω", "ϑ", "ϒ", "ϖ"
        /// </summary>
        public static readonly char[] GEEK_CHARACTERS = new char[] {
            'α', 'Α', 'β', 'Β', 'γ', 'Γ', 'δ', 'Δ', 'ε', 'Ε', 'ζ', 'Ζ', 'η', 'Η', 'θ', 'Θ', 
            'ι', 'Ι', 'κ', 'Κ', 'λ', 'Λ', 'μ', 'Μ', 'ν', 'Ν', 'ξ', 'Ξ', 'ο', 'Ο', 'π', 'Π', 
            'ρ', 'Ρ', 'σ', 'Σ', 'ς', 'τ', 'Τ', 'υ', 'Υ', 'φ', 'Φ', 'χ', 'Χ', 'ψ', 'Ψ', 'ω', 
            'Ω', 'ϑ', 'ϒ', 'ϖ' };

        /// <summary>
        /// Caracteres Matemáticos
        /// "¹", "²", "³", "½", "¼", "¾", "⅛", "⅜", "⅝", "⅞", ">", "<", "±", "−", "×", "÷", 
        /// "∗", "⁄", "‰", "∫", "∑", "∏", "√", "∞", "≈", "≅", "∝", "≡", "≠", "≤", "≥", "∴", "⋅", 
        /// "·", "∂", "ℑ", "ℜ", "′", "″", "°", "∠", "⊥", "∇", "⊕", "⊗", "ℵ", "ø", "Ø", "∈", "∉", 
        /// "∩", "∪", "⊂", "⊃", "⊆", "⊇", "∃", "∀", "∅", "¬", "∧", "∨", "↵", "←", "→", "↑", "↓", 
        /// "↔", "⇐", "⇒", "⇑", "⇓", "⇔", "⌈", "⌉", "⌊", "⌋", "◊"
        /// </summary>
        public static readonly char[] MATHEMATICAL_CHARACTERS = new char[] {
            '¹', '²', '³', '½', '¼', '¾', '⅛', '⅜', '⅝', '⅞', '>', '<', '±', '−', '×', '÷', 
            '∗', '⁄', '‰', '∫', '∑', '∏', '√', '∞', '≈', '≅', '∝', '≡', '≠', '≤', '≥', '∴', '⋅',
            '·', '∂', 'ℑ', 'ℜ', '′', '″', '°', '∠', '⊥', '∇', '⊕', '⊗', 'ℵ', 'ø', 'Ø', '∈', '∉', 
            '∩', '∪', '⊂', '⊃', '⊆', '⊇', '∃', '∀', '∅', '¬', '∧', '∨', '↵', '←', '→', '↑', '↓', 
            '↔', '⇐', '⇒', '⇑', '⇓', '⇔', '⌈', '⌉', '⌊', '⌋', '◊' };

        /// <summary>
        /// Caracteres especiais
        /// "&lt;", "&gt;", "ˆ", "˜", "¨", "´", "¸", """, "“", "”", "‘", "’", "‹", "›", "«", "»",
        /// "º", "ª", "–", "—", "¯", "…", "¦", "•", "¶", "§"
        /// </summary>
        public static readonly char[] SPECIAL_CHARACTERS = new char[] {
            ' ', '&', '>', '<', 'ˆ', '˜', '¨', '´', '¸', '"', '“', '”', '‘', '’', '‹', '›', '«', '»',
            'º', 'ª', '–', '—', '¯', '…', '¦', '•', '¶', '§' };

        /// <summary>
        /// Caracteres especiais de outros acentuados
        /// "ñ", "Ñ", "¡", "¿", "ä", "Ä", "å", "Å", "ë", "Ë", "è", "È", "ï", "Ï", "ì", "Ì", "î", "Î",
        /// "ö", "Ö", "ò", "Ò", "ù", "Ù", "û", "Û", "ý", "Ý", "ÿ", "Ÿ", "æ", "Æ", "œ", "Œ", "†", "‡", 
        /// "š", "Š", "þ", "Þ", "ð", "Ð", "§", "ƒ", "ß", "µ"
        /// </summary>
        public static readonly char[] OTHER_ACCENTED_AND_SPECIAL_CHARACTERS = new char[] {
            'ñ', 'Ñ', '¡', '¿', 'ä', 'Ä', 'å', 'Å', 'ë', 'Ë', 'è', 'È', 'ï', 'Ï', 'ì', 'Ì', 'î', 'Î',
            'ö', 'Ö', 'ò', 'Ò', 'ù', 'Ù', 'û', 'Û', 'ý', 'Ý', 'ÿ', 'Ÿ', 'æ', 'Æ', 'œ', 'Œ', '†', '‡', 
            'š', 'Š', 'þ', 'Þ', 'ð', 'Ð', '§', 'ƒ', 'ß', 'µ' };

        #endregion
    }
}
