namespace CalvoLio
{
    // Indexes of the kernel's access-protection bits (AlnoTo.Common.State.NCAccessProtect): the bits follow the
    // order of the warning texts (CommonText.TextAccessPlcDIR = 00 ... TextAccessPlcPAR = 10, AlnoTo.Language.AccessPlc10_PAR).
    enum eAccessPlc { Dir = 0, Par = 10 }

    // Value of a channel's Edit state (AlnoTo.Channel.State.ChMemState[i].Edit) while a program is being created or
    // edited: the other parts compare Edit with 1.
    enum eChMemState { Creating = 1 }
}
