namespace RaltaLia { }
