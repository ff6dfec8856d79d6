public partial class Pay_kb_sx_Return {
}
