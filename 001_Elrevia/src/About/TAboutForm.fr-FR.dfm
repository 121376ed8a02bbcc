object AboutForm: TAboutForm
  Left = 300
  Top = 200
  Width = 420
  Height = 120
  Caption = 'À propos'
  object Label1: TLabel
    Left = 16
    Top = 24
    Caption = 'CultureInfo liste les cultures connues de .NET et affiche les cultures actuelles.'
  end
end
